<?xml version="1.0" encoding="UTF-8"?>
<!-- #xsl# plugin for the tests: copies the CDA, renaming the section title "Vitals" to "Vital Signs". -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform" xmlns:cda="urn:hl7-org:v3">
  <xsl:template match="@*|node()"><xsl:copy><xsl:apply-templates select="@*|node()"/></xsl:copy></xsl:template>
  <xsl:template match="cda:section/cda:title[.='Vitals']/text()">Vital Signs</xsl:template>
</xsl:stylesheet>

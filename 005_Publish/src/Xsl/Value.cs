using System;
using System.Collections.Generic;

namespace Publish.Xsl
{
    /// <summary>
    /// The CDA value printed for a tag or a tag's part. Keys are the element name followed by the
    /// format name, as in "AuthorLastFormat"; a name or address key without a part ("AuthorName")
    /// gives the text held directly in the element. Author and Patient read from the document
    /// root, RelatedEntity from the participant passed in as $Context. An address is read from
    /// the role that holds the person (patientRole, assignedAuthor, associatedEntity).
    /// </summary>
    internal static class Value
    {
        internal static string Get(string key)
        {
            return "<xsl:value-of select=\"" + Path(key) + "\"/>";
        }

        /// <summary>
        /// The XPath of the value for the key.
        /// </summary>
        internal static string Path(string key)
        {
            switch (key)
            {
                case "Date":
                    return "if (string-length(/cda:ClinicalDocument/cda:effectiveTime/@value) &gt; 0) then format-dateTime(mm:cdaToDateTime(/cda:ClinicalDocument/cda:effectiveTime/@value), '[M01]/[D01]/[Y0001]') else ''";
                case "DOB":
                    return "if (string-length(" + PATIENT + "/cda:birthTime/@value) &gt; 0) then format-dateTime(mm:cdaToDateTime(" + PATIENT + "/cda:birthTime/@value), '[M01]/[D01]/[Y0001]') else ''";
                case "DocTitle":
                    return "/cda:ClinicalDocument/cda:title";
                case "MRN":
                    return "/cda:ClinicalDocument/mm:customerADT/mm:propertyGroup[@name='ADT Data']/mm:property[@key='MedRecNo']/@value";
            }

            foreach (KeyValuePair<string, string> entity in Entities)
            {
                if (!key.StartsWith(entity.Key))
                {
                    continue;
                }
                string part = key.Substring(entity.Key.Length);
                if (part.Equals("Name"))
                {
                    return "normalize-space(string-join(" + entity.Value + "/cda:name[1]/text(), ' '))";
                }
                if (part.Equals("Address"))
                {
                    return "normalize-space(string-join(" + entity.Value + "/../cda:addr[1]/text(), ' '))";
                }
                if (NameParts.ContainsKey(part))
                {
                    return entity.Value + "/cda:name[1]/" + NameParts[part];
                }
                if (AddressParts.ContainsKey(part))
                {
                    return entity.Value + "/../cda:addr[1]/" + AddressParts[part];
                }
            }
            throw new ArgumentException("No CDA value for " + key);
        }

        private const string AUTHOR = "(/cda:ClinicalDocument/cda:author/cda:assignedAuthor/cda:assignedAuthorChoice/cda:Person | /cda:ClinicalDocument/cda:author/cda:assignedAuthor/cda:assignedPerson)[1]";
        private const string PATIENT = "(/cda:ClinicalDocument/cda:recordTarget/cda:patientRole/cda:patientPatient | /cda:ClinicalDocument/cda:recordTarget/cda:patientRole/cda:patient)[1]";
        private const string RELATED_ENTITY = "$Context/cda:associatedEntity/cda:associatedPerson";

        internal static readonly Dictionary<string, string> Entities = new Dictionary<string, string>()
        {
            { "Author", AUTHOR },
            { "Patient", PATIENT },
            { "RelatedEntity", RELATED_ENTITY }
        };

        internal static readonly Dictionary<string, string> NameParts = new Dictionary<string, string>()
        {
            { "LastFormat", "cda:family" },
            { "FirstFormat", "cda:given" },
            { "MiddleFormat", "cda:middle" },
            { "PrefixFormat", "cda:prefix" },
            { "SuffixFormat", "cda:suffix" }
        };

        internal static readonly Dictionary<string, string> AddressParts = new Dictionary<string, string>()
        {
            { "Line1Format", "cda:streetAddressLine[1]" },
            { "Line2Format", "cda:streetAddressLine[2]" },
            { "CityFormat", "cda:city" },
            { "StateFormat", "cda:state" },
            { "ZipFormat", "cda:postalCode" }
        };
    }
}

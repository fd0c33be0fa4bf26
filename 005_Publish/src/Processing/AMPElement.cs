/*
 * Applies the settings on the template's root element to the shared output state. Process reads
 * the element's attributes into a Template and copies each recognized one into the Output object,
 * converting flag attributes to booleans. It also chooses a custom list mode and the suffix that
 * goes with it, and then returns the reader unchanged.
 */
using System.Xml;

namespace Publish.Processing
{
    class AMPElement : Element
    {
        internal AMPElement(XmlReader reader, Output output, string uniqueNum, string elementName) : base(reader, output, uniqueNum, elementName) { }

        internal override XmlReader Process()
        {
            template = new Template("AMP");
            // After this call every attribute of the element can be looked up by name; any
            // attribute that is missing leaves the matching Output value unchanged.
            ReadAttributesInto(template);

            if (template.ContainsAttribute("sectionOrdering"))
            {
                output.Ordering = template.GetAttribute("sectionOrdering");
            }

            if (template.ContainsAttribute("hideSectionsWithEmptyTitle"))
            {
                // Convert.ToBoolean accepts "true" or "false" in any letter case; any other text
                // throws a FormatException, which stops processing.
                output.HideSectionsWithEmptyTitles = System.Convert.ToBoolean(template.GetAttribute("hideSectionsWithEmptyTitle"));
            }

            if (template.ContainsAttribute("hideSectionsWithEmptyBody"))
            {
                output.HideSectionsWithEmptyBodies = System.Convert.ToBoolean(template.GetAttribute("hideSectionsWithEmptyBody"));
            }

            if (template.ContainsAttribute("additionalPargraphAsLinebreak"))
            {
                output.AdditionalParagraphAsLinebreak = System.Convert.ToBoolean(template.GetAttribute("additionalPargraphAsLinebreak"));
            }

            if (template.ContainsAttribute("PlainTextFontList"))
            {
                output.PlainTextListFont = template.GetAttribute("PlainTextFontList");
            }

            if (template.ContainsAttribute("PlainTextSizeList"))
            {
                output.PlainTextListSize = template.GetAttribute("PlainTextSizeList");
            }

            if (template.ContainsAttribute("PlainTextFontTable"))
            {
                output.PlainTextTableFont = template.GetAttribute("PlainTextFontTable");
            }

            if (template.ContainsAttribute("PlainTextSizeTable"))
            {
                output.PlainTextTableSize = template.GetAttribute("PlainTextSizeTable");
            }

            // true selects Numbering and false selects Word; without the attribute the mode stays
            // as it was.
            if (template.ContainsAttribute("customNumbering"))
            {
                if (System.Convert.ToBoolean(template.GetAttribute("customNumbering")))
                {
                    output.CustomNumbering = Output.CustomLists.Numbering;
                }
                else
                {
                    output.CustomNumbering = Output.CustomLists.Word;
                }
            }

            // Checked after customNumbering, so a true value here overrides it; for example,
            // customNumbering="true" with customNumberingAsBullet="true" gives Bulleting. A false
            // value changes nothing.
            if (template.ContainsAttribute("customNumberingAsBullet"))
            {
                if (System.Convert.ToBoolean(template.GetAttribute("customNumberingAsBullet")))
                {
                    output.CustomNumbering = Output.CustomLists.Bulleting;
                }
            }

            // The suffix attribute is chosen by the final mode: Numbering reads
            // customNumberingSuffix, Bulleting reads customNumberingAsBulletSuffix, and Word reads
            // neither.
            if (output.CustomNumbering == Output.CustomLists.Numbering)
            {
                if (template.ContainsAttribute("customNumberingSuffix"))
                {
                    output.CustomNumberingSuffix = template.GetAttribute("customNumberingSuffix");
                }
            }
            else if (output.CustomNumbering == Output.CustomLists.Bulleting)
            {
                if (template.ContainsAttribute("customNumberingAsBulletSuffix"))
                {
                    output.CustomNumberingSuffix = template.GetAttribute("customNumberingAsBulletSuffix");
                }
            }

            // Returns the base class's reader as it is, so the caller goes on reading from its
            // current position.
            return xmlReader;
        }

    }
}

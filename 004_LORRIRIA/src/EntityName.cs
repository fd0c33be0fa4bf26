/*
 * Mutable holder for the parts of a name: given, middle, family, title and an optional prefix,
 * each with a public getter and setter. The constructors only copy their arguments, and the
 * parameterless one leaves every part null.
 */
namespace LORRIRIA
{
    public class EntityName
    {
        private string givenName_;
        private string middleName_;
        private string familyName_;
        private string title_;
        private string prefix_;

        public EntityName()
        {
        }

        /// <summary>
        /// Leaves Prefix null; use the five-argument constructor or the Prefix setter to supply
        /// one.
        /// </summary>
        public EntityName(string given, string middle, string family, string title)
        {
            log_.debug("Entering AuthorName.AuthorName");
            givenName_ = given;
            middleName_ = middle;
            familyName_ = family;
            title_ = title;
            log_.debug("Leaving AuthorName.AuthorName");
        }

        public EntityName(string given, string middle, string family, string title, string prefix)
        {
            log_.debug("Entering AuthorName.AuthorName");
            givenName_ = given;
            middleName_ = middle;
            familyName_ = family;
            title_ = title;
            prefix_ = prefix;
            log_.debug("Leaving AuthorName.AuthorName");
        }

        public string GivenName
        {
            get { return givenName_; }
            set { givenName_ = value; }
        }

        public string MiddleName
        {
            get { return middleName_; }
            set { middleName_ = value; }
        }

        public string FamilyName
        {
            get { return familyName_; }
            set { familyName_ = value; }
        }

        public string Title
        {
            get { return title_; }
            set { title_ = value; }
        }

        public string Prefix
        {
            get { return prefix_; }
            set { prefix_ = value; }
        }

        private static Logger log_ = Logger.getLogger(typeof(EntityName));
    }
}

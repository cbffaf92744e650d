/*
 * Maps database tables to typed record classes through the CoolStorage object mapper. Each class
 * names its table with MapTo and exposes columns as properties that read and write through the
 * base class's GetField and SetField, keyed by the property's own name. Agency is the hub: it owns
 * lists of job categories, attributes, news categories, contact categories and offices, and each
 * child points back through a ManyToOne reference joined on matching ID columns. Further chains
 * run from Attribute to AttributeItem, NewCat to NewStory and ContactCat to Contact, and Industry
 * also owns job categories. Job has no relation attributes; CatJobs and AttribJob tie jobs to
 * categories and attribute items by raw IDs.
 */
using System;
using Vici.CoolStorage;

namespace datamap
{
    /// <summary>
    /// Holds one row per user. Every getter casts the object that GetField returns, so value-typed
    /// fields such as UserID and SignedIn unbox: a null field value throws NullReferenceException
    /// on read, while the string getters pass null through.
    /// </summary>
    [MapTo("User")]
    public class User : CSObject<User, int>
    {
        public User() { }

        public int UserID
        {
            get { return (int)GetField("UserID"); }
            set { SetField("UserID", value); }
        }

        public string FirstName
        {
            get { return (string)GetField("FirstName"); }
            set { SetField("FirstName", value); }
        }

        public string LastName
        {
            get { return (string)GetField("LastName"); }
            set { SetField("LastName", value); }
        }

        public string PhoneNo
        {
            get { return (string)GetField("PhoneNo"); }
            set { SetField("PhoneNo", value); }
        }

        public string Citizenship
        {
            get { return (string)GetField("Citizenship"); }
            set { SetField("Citizenship", value); }
        }

        /// <summary>
        /// Unboxing to bool needs a boxed bool; if GetField yields null or another type, such as a
        /// boxed int, this getter throws instead of returning false.
        /// </summary>
        public bool SignedIn
        {
            get { return (bool)GetField("SignedIn"); }
            set { SetField("SignedIn", value); }
        }

        public string Email
        {
            get { return (string)GetField("Email"); }
            set { SetField("Email", value); }
        }

        public string GUID
        {
            get { return (string)GetField("GUID"); }
            set { SetField("GUID", value); }
        }

        public string Nickname
        {
            get { return (string)GetField("Nickname"); }
            set { SetField("Nickname", value); }
        }

        public string Line1
        {
            get { return (string)GetField("Line1"); }
            set { SetField("Line1", value); }
        }

        public string Line2
        {
            get { return (string)GetField("Line2"); }
            set { SetField("Line2", value); }
        }

        public string City
        {
            get { return (string)GetField("City"); }
            set { SetField("City", value); }
        }

        public string PostCode
        {
            get { return (string)GetField("PostCode"); }
            set { SetField("PostCode", value); }
        }

        /// <summary>
        /// Kept as a string, not a bool, so callers must compare text values to read it; the setter
        /// stores whatever string it is given.
        /// </summary>
        public string Eligible
        {
            get { return (string)GetField("Eligible"); }
            set { SetField("Eligible", value); }
        }

        public string Password
        {
            get { return (string)GetField("Password"); }
            set { SetField("Password", value); }
        }
    }

    /// <summary>
    /// Root of most relations in this file. Its OneToMany lists are matched by the ManyToOne Agency
    /// references on JobCat, Attribute, NewCat, ContactCat and Office, all joined on AgencyID.
    /// </summary>
    [MapTo("Agency")]
    public class Agency : CSObject<Agency, int>
    {
        public Agency() { }

        public int AgencyID
        {
            get { return (int)GetField("AgencyID"); }
            set { SetField("AgencyID", value); }
        }

        public string Name
        {
            get { return (string)GetField("Name"); }
            set { SetField("Name", value); }
        }

        public int TotalAt
        {
            get { return (int)GetField("TotalAt"); }
            set { SetField("TotalAt", value); }
        }

        public int JobtypeSetting
        {
            get { return (int)GetField("JobtypeSetting"); }
            set { SetField("JobtypeSetting", value); }
        }

        /// <summary>
        /// Held as a plain int, like MenuColor, so any conversion into a colour type happens
        /// outside this class.
        /// </summary>
        public int TintColor
        {
            get { return (int)GetField("TintColor"); }
            set { SetField("TintColor", value); }
        }

        public string Twitter
        {
            get { return (string)GetField("Twitter"); }
            set { SetField("Twitter", value); }
        }

        public int MenuColor
        {
            get { return (int)GetField("MenuColor"); }
            set { SetField("MenuColor", value); }
        }

        public string CategoryName
        {
            get { return (string)GetField("CategoryName"); }
            set { SetField("CategoryName", value); }
        }

        /// <summary>
        /// Getter only: callers cannot swap the list object and work through the one the base class
        /// supplies. It shares JobCat rows with Industry.JobCats, since each JobCat references both
        /// an Agency and an Industry.
        /// </summary>
        [OneToMany]
        public CSList<JobCat> JobCats
        {
            get { return (CSList<JobCat>)GetField("JobCats"); }
        }

        /// <summary>
        /// Inside namespace datamap, the unqualified name Attribute resolves to the mapped class
        /// below, not to System.Attribute from the using directive, so this list holds database
        /// rows.
        /// </summary>
        [OneToMany]
        public CSList<Attribute> Attributes
        {
            get { return (CSList<Attribute>)GetField("Attributes"); }
        }

        [OneToMany]
        public CSList<NewCat> NewCats
        {
            get { return (CSList<NewCat>)GetField("NewCats"); }
        }

        [OneToMany]
        public CSList<ContactCat> ContactCats
        {
            get { return (CSList<ContactCat>)GetField("ContactCats"); }
        }

        [OneToMany]
        public CSList<Office> Offices
        {
            get { return (CSList<Office>)GetField("Offices"); }
        }
    }

    /// <summary>
    /// Holds Updated, ID and Version values. No relation attribute links it to any other class
    /// here, so any tie to other rows is made by callers.
    /// </summary>
    [MapTo("Updates")]
    public class Updates : CSObject<Updates, int>
    {
        public Updates() { }

        /// <summary>
        /// DateTime is a value type, so a null Updated field throws on read rather than yielding a
        /// default date.
        /// </summary>
        public DateTime Updated
        {
            get { return (DateTime)GetField("Updated"); }
            set { SetField("Updated", value); }
        }

        public int ID
        {
            get { return (int)GetField("ID"); }
            set { SetField("ID", value); }
        }

        public int Version
        {
            get { return (int)GetField("Version"); }
            set { SetField("Version", value); }
        }
    }

    /// <summary>
    /// Second owner of JobCat rows next to Agency; JobCat.Industry joins back on IndustryID.
    /// </summary>
    [MapTo("Industry")]
    public class Industry : CSObject<Industry, int>
    {
        public Industry() { }

        public int IndustryID
        {
            get { return (int)GetField("IndustryID"); }
            set { SetField("IndustryID", value); }
        }

        public string Title
        {
            get { return (string)GetField("Title"); }
            set { SetField("Title", value); }
        }

        /// <summary>
        /// Bool unboxing, as in the other Visible getters: a null field value throws on read.
        /// </summary>
        public bool Visible
        {
            get { return (bool)GetField("Visible"); }
            set { SetField("Visible", value); }
        }

        [OneToMany]
        public CSList<JobCat> JobCats
        {
            get { return (CSList<JobCat>)GetField("JobCats"); }
        }
    }

    /// <summary>
    /// Unlike JobCat and Attribute, Office has no raw AgencyID property, so its agency key is
    /// reached only through the Agency reference.
    /// </summary>
    [MapTo("Office")]
    public class Office : CSObject<Office, int>
    {
        public Office() { }

        public int OfficeID
        {
            get { return (int)GetField("OfficeID"); }
            set { SetField("OfficeID", value); }
        }

        /// <summary>
        /// LocalKey names this table's column and ForeignKey the Agency column it must equal; for
        /// example, an Office row with AgencyID 7 resolves to the Agency whose AgencyID is 7.
        /// </summary>
        [ManyToOne(LocalKey = "AgencyID", ForeignKey = "AgencyID")]
        public Agency Agency
        {
            get { return (Agency)GetField("Agency"); }
            set { SetField("Agency", value); }
        }

        public string Address1
        {
            get { return (string)GetField("Address1"); }
            set { SetField("Address1", value); }
        }

        public string Address2
        {
            get { return (string)GetField("Address2"); }
            set { SetField("Address2", value); }
        }

        /// <summary>
        /// The decimal cast needs the stored field to be a boxed decimal exactly; a boxed double
        /// would throw InvalidCastException, because unboxing does not convert between numeric
        /// types.
        /// </summary>
        public decimal Longitude
        {
            get { return (decimal)GetField("Longitude"); }
            set { SetField("Longitude", value); }
        }

        public decimal Latitude
        {
            get { return (decimal)GetField("Latitude"); }
            set { SetField("Latitude", value); }
        }

        public string Telephone
        {
            get { return (string)GetField("Telephone"); }
            set { SetField("Telephone", value); }
        }
    }

    /// <summary>
    /// A job category that belongs to both an Agency and an Industry, with Deleted and Visible
    /// flags kept as separate columns.
    /// </summary>
    [MapTo("JobCat")]
    public class JobCat : CSObject<JobCat, int>
    {
        public JobCat() { }

        public int CatID
        {
            get { return (int)GetField("CatID"); }
            set { SetField("CatID", value); }
        }

        /// <summary>
        /// Both this relation and the AgencyID property below use the field name AgencyID as the
        /// link, so the raw key and the loaded Agency describe the same link.
        /// </summary>
        [ManyToOne(LocalKey = "AgencyID", ForeignKey = "AgencyID")]
        public Agency Agency
        {
            get { return (Agency)GetField("Agency"); }
            set { SetField("Agency", value); }
        }

        public int AgencyID
        {
            get { return (int)GetField("AgencyID"); }
            set { SetField("AgencyID", value); }
        }

        public string Title
        {
            get { return (string)GetField("Title"); }
            set { SetField("Title", value); }
        }

        public bool Deleted
        {
            get { return (bool)GetField("Deleted"); }
            set { SetField("Deleted", value); }
        }

        public DateTime Date
        {
            get { return (DateTime)GetField("Date"); }
            set { SetField("Date", value); }
        }

        public int Jobs
        {
            get { return (int)GetField("Jobs"); }
            set { SetField("Jobs", value); }
        }

        public int NewOnes
        {
            get { return (int)GetField("NewOnes"); }
            set { SetField("NewOnes", value); }
        }

        /// <summary>
        /// Raw key behind the Industry relation below. For example, IndustryID 2 pairs this
        /// category with the Industry whose IndustryID is 2.
        /// </summary>
        public int IndustryID
        {
            get { return (int)GetField("IndustryID"); }
            set { SetField("IndustryID", value); }
        }

        [ManyToOne(LocalKey = "IndustryID", ForeignKey = "IndustryID")]
        public Industry Industry
        {
            get { return (Industry)GetField("Industry"); }
            set { SetField("Industry", value); }
        }
        public bool Visible
        {
            get { return (bool)GetField("Visible"); }
            set { SetField("Visible", value); }
        }

    }

    /// <summary>
    /// Because this class is named Attribute, code that imports both System and datamap and writes
    /// Attribute unqualified gets an ambiguous-reference compile error; inside this namespace the
    /// mapped class wins.
    /// </summary>
    [MapTo("Attribute")]
    public class Attribute : CSObject<Attribute, int>
    {
        public Attribute() { }

        public int AttributeID
        {
            get { return (int)GetField("AttributeID"); }
            set { SetField("AttributeID", value); }
        }

        /// <summary>
        /// Joined on AgencyID, the same way as JobCat, so an Attribute is listed in its Agency's
        /// Attributes.
        /// </summary>
        [ManyToOne(LocalKey = "AgencyID", ForeignKey = "AgencyID")]
        public Agency Agency
        {
            get { return (Agency)GetField("Agency"); }
            set { SetField("Agency", value); }
        }

        public int AgencyID
        {
            get { return (int)GetField("AgencyID"); }
            set { SetField("AgencyID", value); }
        }

        public string Title
        {
            get { return (string)GetField("Title"); }
            set { SetField("Title", value); }
        }

        public int CatID
        {
            get { return (int)GetField("CatID"); }
            set { SetField("CatID", value); }
        }

        /// <summary>
        /// Ties the attribute to a job category by CatID. For example, CatID 3 loads the JobCat
        /// whose CatID is 3, next to the raw CatID property above.
        /// </summary>
        [ManyToOne(LocalKey = "CatID", ForeignKey = "CatID")]
        public JobCat JobCat
        {
            get { return (JobCat)GetField("JobCat"); }
            set { SetField("JobCat", value); }
        }

        /// <summary>
        /// Filled from AttributeItem rows whose Attribute reference joins back on AttributeID.
        /// </summary>
        [OneToMany]
        public CSList<AttributeItem> AttributeItems
        {
            get { return (CSList<AttributeItem>)GetField("AttributeItems"); }
        }
    }

    /// <summary>
    /// A selectable item under an Attribute. It has no raw AttributeID property, so the parent key
    /// is reached only through the Attribute reference.
    /// </summary>
    [MapTo("AttributeItem")]
    public class AttributeItem : CSObject<AttributeItem, int>
    {
        public int AttributeItemID
        {
            get { return (int)GetField("AttributeItemID"); }
            set { SetField("AttributeItemID", value); }
        }

        /// <summary>
        /// LocalKey and ForeignKey are both AttributeID, so an item with AttributeID 5 belongs to
        /// the Attribute whose AttributeID is 5.
        /// </summary>
        [ManyToOne(LocalKey = "AttributeID", ForeignKey = "AttributeID")]
        public Attribute Attribute
        {
            get { return (Attribute)GetField("Attribute"); }
            set { SetField("Attribute", value); }
        }

        public string Title
        {
            get { return (string)GetField("Title"); }
            set { SetField("Title", value); }
        }

        public bool Visible
        {
            get { return (bool)GetField("Visible"); }
            set { SetField("Visible", value); }
        }

        public AttributeItem() { }
    }

    /// <summary>
    /// News category under an Agency. It has the same Title, Deleted, Date, NewOnes and Visible
    /// columns as JobCat, but no Industry link and no raw AgencyID property.
    /// </summary>
    [MapTo("NewCat")]
    public class NewCat : CSObject<NewCat, int>
    {
        public NewCat() { }

        public int CatID
        {
            get { return (int)GetField("CatID"); }
            set { SetField("CatID", value); }
        }

        [ManyToOne(LocalKey = "AgencyID", ForeignKey = "AgencyID")]
        public Agency Agency
        {
            get { return (Agency)GetField("Agency"); }
            set { SetField("Agency", value); }
        }

        public string Title
        {
            get { return (string)GetField("Title"); }
            set { SetField("Title", value); }
        }

        public bool Deleted
        {
            get { return (bool)GetField("Deleted"); }
            set { SetField("Deleted", value); }
        }

        public DateTime Date
        {
            get { return (DateTime)GetField("Date"); }
            set { SetField("Date", value); }
        }

        public int NewOnes
        {
            get { return (int)GetField("NewOnes"); }
            set { SetField("NewOnes", value); }
        }

        public bool Visible
        {
            get { return (bool)GetField("Visible"); }
            set { SetField("Visible", value); }
        }

        /// <summary>
        /// Filled from NewStory rows whose NewCat reference joins back on CatID.
        /// </summary>
        [OneToMany]
        public CSList<NewStory> NewStories
        {
            get { return (CSList<NewStory>)GetField("NewStories"); }
        }
    }

    /// <summary>
    /// A story row under a NewCat, holding both the raw CatID and the loaded NewCat for the same
    /// link.
    /// </summary>
    [MapTo("NewStory")]
    public class NewStory : CSObject<NewStory, int>
    {
        public NewStory() { }

        /// <summary>
        /// Joined on CatID on both sides; a story with CatID 4 belongs to the NewCat whose CatID is
        /// 4.
        /// </summary>
        [ManyToOne(LocalKey = "CatID", ForeignKey = "CatID")]
        public NewCat NewCat
        {
            get { return (NewCat)GetField("NewCat"); }
            set { SetField("NewCat", value); }
        }

        public int CatID
        {
            get { return (int)GetField("CatID"); }
            set { SetField("CatID", value); }
        }

        public int StoryID
        {
            get { return (int)GetField("StoryID"); }
            set { SetField("StoryID", value); }
        }

        public string Title
        {
            get { return (string)GetField("Title"); }
            set { SetField("Title", value); }
        }

        public string Body
        {
            get { return (string)GetField("Body"); }
            set { SetField("Body", value); }
        }

        public bool Deleted
        {
            get { return (bool)GetField("Deleted"); }
            set { SetField("Deleted", value); }
        }

        public DateTime Date
        {
            get { return (DateTime)GetField("Date"); }
            set { SetField("Date", value); }
        }

        /// <summary>
        /// Interested and Viewed are bools here, while Job.Viewed is an int, so the same column
        /// name carries different types in different tables.
        /// </summary>
        public bool Interested
        {
            get { return (bool)GetField("Interested"); }
            set { SetField("Interested", value); }
        }

        public bool Viewed
        {
            get { return (bool)GetField("Viewed"); }
            set { SetField("Viewed", value); }
        }
    }

    /// <summary>
    /// Contact category under an Agency. Its parameterless constructor sits at the end of the
    /// class, after the relations.
    /// </summary>
    [MapTo("ContactCat")]
    public class ContactCat : CSObject<ContactCat, int>
    {
        public int CatID
        {
            get { return (int)GetField("CatID"); }
            set { SetField("CatID", value); }
        }

        [ManyToOne(LocalKey = "AgencyID", ForeignKey = "AgencyID")]
        public Agency Agency
        {
            get { return (Agency)GetField("Agency"); }
            set { SetField("Agency", value); }
        }

        public string Title
        {
            get { return (string)GetField("Title"); }
            set { SetField("Title", value); }
        }

        public bool Deleted
        {
            get { return (bool)GetField("Deleted"); }
            set { SetField("Deleted", value); }
        }

        public DateTime Date
        {
            get { return (DateTime)GetField("Date"); }
            set { SetField("Date", value); }
        }

        /// <summary>
        /// Getter only, filled from Contact rows; on the child side the reference is named Category
        /// rather than ContactCat, so GetField on Contact uses "Category".
        /// </summary>
        [OneToMany]
        public CSList<Contact> Contacts
        {
            get { return (CSList<Contact>)GetField("Contacts"); }

        }

        public ContactCat() { }
    }

    /// <summary>
    /// A contact entry under a ContactCat, with both the raw CatID and the Category reference
    /// describing the same link.
    /// </summary>
    [MapTo("Contact")]
    public class Contact : CSObject<Contact, int>
    {
        public int ContactID
        {
            get { return (int)GetField("ContactID"); }
            set { SetField("ContactID", value); }
        }

        public int CatID
        {
            get { return (int)GetField("CatID"); }
            set { SetField("CatID", value); }
        }

        /// <summary>
        /// The relation property name, not its type name, is the field key passed to GetField and
        /// SetField, so renaming this property also changes "Category".
        /// </summary>
        [ManyToOne(LocalKey = "CatID", ForeignKey = "CatID")]
        public ContactCat Category
        {
            get { return (ContactCat)GetField("Category"); }
            set { SetField("Category", value); }
        }

        public string Title
        {
            get { return (string)GetField("Title"); }
            set { SetField("Title", value); }
        }

        public string Body
        {
            get { return (string)GetField("Body"); }
            set { SetField("Body", value); }
        }

        public bool Deleted
        {
            get { return (bool)GetField("Deleted"); }
            set { SetField("Deleted", value); }
        }

        public DateTime Date
        {
            get { return (DateTime)GetField("Date"); }
            set { SetField("Date", value); }
        }

        /// <summary>
        /// Bool unboxing: a null CallMe value throws on read rather than counting as false.
        /// </summary>
        public bool CallMe
        {
            get { return (bool)GetField("CallMe"); }
            set { SetField("CallMe", value); }
        }

        public Contact() { }
    }

    /// <summary>
    /// Job has no ManyToOne or OneToMany attributes. Its ties to categories and attribute items
    /// come only through CatJobs and AttribJob rows that carry its JobID.
    /// </summary>
    [MapTo("Job")]
    public class Job : CSObject<Job, int>
    {
        public Job() { }

        public int JobID
        {
            get { return (int)GetField("JobID"); }
            set { SetField("JobID", value); }
        }

        public string Title
        {
            get { return (string)GetField("Title"); }
            set { SetField("Title", value); }
        }

        public string Headline
        {
            get { return (string)GetField("Headline"); }
            set { SetField("Headline", value); }
        }

        public string Body
        {
            get { return (string)GetField("Body"); }
            set { SetField("Body", value); }
        }

        public DateTime Date
        {
            get { return (DateTime)GetField("Date"); }
            set { SetField("Date", value); }
        }

        public bool Deleted
        {
            get { return (bool)GetField("Deleted"); }
            set { SetField("Deleted", value); }
        }

        public int JobType
        {
            get { return (int)GetField("JobType"); }
            set { SetField("JobType", value); }
        }

        public string Location
        {
            get { return (string)GetField("Location"); }
            set { SetField("Location", value); }
        }

        /// <summary>
        /// No check here ties MinSalary to MaxSalary, or LocalMin to LocalMax; each setter stores
        /// its value as given, and each getter needs a boxed decimal.
        /// </summary>
        public decimal MinSalary
        {
            get { return (decimal)GetField("MinSalary"); }
            set { SetField("MinSalary", value); }
        }

        public decimal MaxSalary
        {
            get { return (decimal)GetField("MaxSalary"); }
            set { SetField("MaxSalary", value); }
        }

        public int SalaryType
        {
            get { return (int)GetField("SalaryType"); }
            set { SetField("SalaryType", value); }
        }

        public string Country
        {
            get { return (string)GetField("Country"); }
            set { SetField("Country", value); }
        }

        public string CurrCode
        {
            get { return (string)GetField("CurrCode"); }
            set { SetField("CurrCode", value); }
        }

        public string Reference
        {
            get { return (string)GetField("Reference"); }
            set { SetField("Reference", value); }
        }

        /// <summary>
        /// An int count, unlike the bool Viewed on NewStory; the getter unboxes, so a null value
        /// throws.
        /// </summary>
        public int Viewed
        {
            get { return (int)GetField("Viewed"); }
            set { SetField("Viewed", value); }
        }

        public bool Visible
        {
            get { return (bool)GetField("Visible"); }
            set { SetField("Visible", value); }
        }

        public decimal Longitude
        {
            get { return (decimal)GetField("Longitude"); }
            set { SetField("Longitude", value); }
        }

        public decimal Latitude
        {
            get { return (decimal)GetField("Latitude"); }
            set { SetField("Latitude", value); }
        }

        public decimal LocalMin
        {
            get { return (decimal)GetField("LocalMin"); }
            set { SetField("LocalMin", value); }
        }

        public decimal LocalMax
        {
            get { return (decimal)GetField("LocalMax"); }
            set { SetField("LocalMax", value); }
        }

        /// <summary>
        /// Non-nullable DateTime, so a job row whose Expires field is null throws on read instead
        /// of meaning that the job never expires.
        /// </summary>
        public DateTime Expires
        {
            get { return (DateTime)GetField("Expires"); }
            set { SetField("Expires", value); }
        }
    }

    /// <summary>
    /// Join rows between job categories and jobs, one row per pairing. For example, job 10 listed
    /// in categories 3 and 4 needs two rows, (CatID 3, JobID 10) and (CatID 4, JobID 10). No
    /// relations are declared, so callers look up the JobCat and Job themselves.
    /// </summary>
    [MapTo("CatJobs")]
    public class CatJobs : CSObject<CatJobs, int>
    {
        public CatJobs() { }

        public int ID
        {
            get { return (int)GetField("ID"); }
            set { SetField("ID", value); }
        }

        public int CatID
        {
            get { return (int)GetField("CatID"); }
            set { SetField("CatID", value); }
        }

        public int JobID
        {
            get { return (int)GetField("JobID"); }
            set { SetField("JobID", value); }
        }
    }

    /// <summary>
    /// Join rows between attribute items and jobs, built like CatJobs. Each row pairs one
    /// AttributeItemID with one JobID, so a job tagged with three items takes three rows.
    /// </summary>
    [MapTo("AttribJob")]
    public class AttribJob : CSObject<AttribJob, int>
    {
        public AttribJob() { }

        public int ID
        {
            get { return (int)GetField("ID"); }
            set { SetField("ID", value); }
        }

        public int AttributeItemID
        {
            get { return (int)GetField("AttributeItemID"); }
            set { SetField("AttributeItemID", value); }
        }

        public int JobID
        {
            get { return (int)GetField("JobID"); }
            set { SetField("JobID", value); }
        }
    }

}

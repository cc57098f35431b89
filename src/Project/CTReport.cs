/*
 * Describes a report for a property grid and for XML. Name, DateCreated and DateModified are
 * written as attributes and shown under the "Report" category. Renaming raises NameChanged with
 * the old and new names. SetFileInfo fills both dates from the file at Location, so Location must
 * be set before it is called.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using System.IO;
using FenreVan.Designer;

namespace FenreVan.Project
{
    public class CTReport
    {
        protected const string REPORT_CAT = "Report";

        /// <summary>
        /// Backing field for Name; the setter compares against it so that only a real change raises
        /// the event.
        /// </summary>
        private string name;

        public delegate void ReportNameChangedHandler(object sender, string oldName, string newName);
        public event ReportNameChangedHandler NameChanged;

        [Category(REPORT_CAT)]
        [XmlAttribute("Name")]
        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                // Assigning the same text again raises nothing. The comparison is ordinal and
                // case-sensitive, so "A" to "a" counts as a change.
                if (name != value)
                {
                    // The old value is captured before the overwrite so that the event can report
                    // both names.
                    string oldname = name;
                    name = value;
                    // raise report name changed event
                    OnNameChanged(oldname, name);
                }
            }
        }
        /// <summary>
        /// ReadOnly only blocks editing in a property grid; code can still assign these dates.
        /// </summary>
        [XmlAttribute("DateCreated")]
        [Category(REPORT_CAT)]
        [ReadOnly(true)]
        public DateTime DateCreated { get; set; }

        [XmlAttribute("DateModified")]
        [Category(REPORT_CAT)]
        [ReadOnly(true)]
        public DateTime DateModified { get; set; }

        [Category(REPORT_CAT)]
        [ReadOnly(true)]
        public string Location { get; set; }

        protected void OnNameChanged(string oldName, string newName)
        {
            // Does nothing when no handler is attached.
            if (NameChanged != null) NameChanged(this, oldName, newName);
        }

        public void SetFileInfo()
        {
            // When the file is missing, or Location is null or empty, both dates keep their
            // current values.
            if (File.Exists(Location))
            {
                FileInfo info = new FileInfo(Location);
                // Both values are local times taken from the file system.
                DateCreated = info.CreationTime;
                DateModified = info.LastWriteTime;
            }
        }

    }

}

/*
 * Models a revision history for XML. A wrapper holds the revisions, and each revision carries an
 * id, user, time text, version and a list of changes. Each change records which kind of object it
 * concerns (Sender) and what happened to it (Event), plus an id, text and time. The hasChanges
 * methods answer filter queries over one revision's changes, where NA on either side means no
 * filter on that side. Single-letter codes in the obj and type attributes are mapped onto Sender
 * and Event when they are assigned.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Xml.Serialization;
using System.Security;
using System.Security.Principal;

namespace FenreVan.Project
{
    public class CTRevisionWrapper
    {
        /// <summary>
        /// Each revision is written as a repeated "Revision" element directly under the wrapper,
        /// with no enclosing list element.
        /// </summary>
        [XmlElement("Revision")]
        public ObservableCollection<CTRevision> Revisions;
    }
    public class CTRevision
    {
        private string id;   // identifier
        private string user;  // username
        private string datetime;  // datetime 
        private string version;   // version number


        /// <summary>
        /// Written as XML attributes. On reading, the values stored here replace those set by the
        /// constructor.
        /// </summary>
        [XmlAttribute("Id")]
        public string Id
        {
            get
            {
                return id;
            }
            set
            {
                id = value;
            }
        }
        [XmlAttribute("User")]
        public string User
        {
            get
            {
                return user;
            }
            set
            {
                user = value;
            }
        }
        /// <summary>
        /// Neither Datetime nor Version is set by any constructor; both stay null until assigned.
        /// </summary>
        [XmlAttribute("Datetime")]
        public string Datetime
        {
            get
            {
                return datetime;
            }
            set
            {
                datetime = value;
            }
        }

        [XmlAttribute("V")]
        public string Version
        {
            get
            {
                return version;
            }
            set
            {
                version = value;
            }
        }

        /// <summary>
        /// Starts empty, so a new revision answers every filtered query with false.
        /// </summary>
        private System.Collections.Generic.List<CTChange> changes = new System.Collections.Generic.List<CTChange>();        
        /// <summary>
        /// Each change is written as a repeated "chg" element.
        /// </summary>
        [XmlElement("chg")]
        public System.Collections.Generic.List<CTChange> Changes
        {
            get
            {
                return changes;
            }
            set
            {
                changes = value;
            }
        }

        /// <summary>
        /// XmlSerializer also calls this constructor and then overwrites Id and User with any
        /// stored attribute values.
        /// </summary>
        public CTRevision()
        {
            // A fresh GUID in its default hyphenated string form.
            id = System.Guid.NewGuid().ToString();
            user = WindowsIdentity.GetCurrent().Name;
        }

        /// <summary>
        /// Dispatches on which arguments are NA. For example, with changes (Screen, Add) and
        /// (Component, Change), hasChanges(Screen, NA) is true but hasChanges(Screen, Change) is
        /// false.
        /// </summary>
        public bool hasChanges(RevisionSender sender, RevisionEvent type)
        {
            // any changes
            if (sender == RevisionSender.NA && type == RevisionEvent.NA)
            {
                // True even when Changes is empty.
                return true;
            }
            // filter on object
            if (sender != RevisionSender.NA && type == RevisionEvent.NA)
            {
                return hasObjectChanges(sender);
            }
            // filter on type
            if (sender == RevisionSender.NA && type != RevisionEvent.NA)
            {
                return hasTypeChanges(type);
            }
            // see if there is a change with these properties
            bool haschanges = false;
            // Checks every change without stopping at the first match; the result only says
            // whether any matched.
            foreach (CTChange c in Changes)
            {
                // When both filters are set, one change must match both at once.
                if (c.Sender == sender && c.Event == type) haschanges = true;
            }
            return haschanges;
        }

        public bool hasObjectChanges(RevisionSender sender)
        {
            bool haschanges = false;
            // NA means no filter: every revision counts as changed, as in hasChanges.
            if (sender != RevisionSender.NA)
            {
                foreach (CTChange c in Changes)
                {
                    if (c.Sender == sender) haschanges = true;
                }
            }
            else // Consider any change
            {
                haschanges = true;
            }
            return haschanges;
        }
        public bool hasTypeChanges(RevisionEvent type)
        {
            bool haschanges = false;
            // Same rule for events: NA yields true whatever the list holds.
            if (type != RevisionEvent.NA)
            {
                foreach (CTChange c in Changes)
                {
                    if (c.Event == type) haschanges = true;
                }
            }
            else // Consider any change
            {
                haschanges = true;
            }
            return haschanges;
        }
    }

    public class CTChange
    {
        private string obj;
        private string type;

        /// <summary>
        /// don't use directly (serialization only)
        /// </summary>
        [XmlAttribute("obj")]
        public string Object
        {
            get
            {
                return obj;
            }
            set
            {
                // Codes outside p/s/c leave Sender as it was, while the raw string is stored
                // either way.
                switch (value)
                {
                    case "p": Sender = RevisionSender.Project; break;
                    case "s": Sender = RevisionSender.Screen; break;
                    // In this attribute "c" means Component; in Type the same letter means Change.
                    case "c": Sender = RevisionSender.Component; break;
                }
                obj = value;
            }
        }
        /// <summary>
        /// don't use directly (serialization only)
        /// </summary>
        [XmlAttribute("type")]
        public string Type
        {
            get
            {
                return type;
            }
            set
            {
                // Codes outside a/d/c leave Event unchanged; the raw string is still kept.
                switch (value)
                {
                    case "a": Event = RevisionEvent.Add; break;
                    case "d": Event = RevisionEvent.Delete; break;
                    case "c": Event = RevisionEvent.Change; break;
                }
                type = value;
            }
        }

        /// <summary>
        /// The Sender and type are the properties used for object and type filtering
        /// </summary>
        [XmlAttribute("sender")]
        public RevisionSender Sender { get; set; }

        /// <summary>
        /// Sender and Event are also written as their own attributes, next to the obj and type
        /// codes.
        /// </summary>
        [XmlAttribute("event")]
        public RevisionEvent Event { get; set; }

        /// <summary>
        /// These properties are informational purpose
        /// </summary>
        [XmlAttribute("id")]
        public string Id { get; set; }
        [XmlAttribute("text")]
        public string Text { get; set; }
        [XmlAttribute("Datetime")]
        public string Datetime { get; set; }

        /// <summary>
        /// Used when reading from XML; every property starts at its default.
        /// </summary>
        public CTChange()
        {
        }

        /// <summary>
        /// Constructor used when "Add" is used (otherwise use empty constructor)
        /// </summary>
        public CTChange(RevisionSender sender, RevisionEvent e, string id, string text)
        {
            // This path never sets the obj and type strings, which stay null. Filtering relies
            // only on Sender and Event.
            Sender = sender;
            Event = e;
            Id = id;
            Text = text;
            // Local time in the current culture's default format, stored as text.
            Datetime = DateTime.Now.ToString();
        }
    }


}

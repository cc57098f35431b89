/*
 * Describes one file added to a project: its source path, target folder, name, the temporary
 * location it is copied to, and a relative Reference built from the folder and name. The
 * four-argument constructor derives the name and location from the source path. SetFileInfo then
 * reads the byte size from the file at Location and, for the Images folder, its pixel dimensions.
 * FileSize shows the byte count through FormatByteSize, which steps through FileSizeUnit in powers
 * of 1024. The formats table maps file extensions to folder names. ExplorerNode and ScriptWindow
 * hold a tree node and a window associated with the resource.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Xml.Serialization;
using System.Windows.Forms;
using System.IO;
using System.Drawing;
using FenreVan.Designer;


namespace FenreVan.Project
{
    public class CTResource
    {
        /// <summary>
        /// Category name that groups the browsable properties in a property grid.
        /// </summary>
        protected const string RESOURCE_CAT = "File";

        private string name;
        private string location;
        private string reference;
        private string folder;

        private string source;
        /// <summary>
        /// Stored as a double so that the repeated division by 1024 in FormatByteSize keeps
        /// fractions.
        /// </summary>
        private double filesizebytes;
        private string dimensions;

        private TreeNode explorernode;
        private ScriptWindow scriptwindow;

        public delegate void ResourceNameChangedHandler(object sender, string oldName, string newName);
        public event ResourceNameChangedHandler NameChanged;

        [Category(RESOURCE_CAT)]
        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                // Only a real change raises NameChanged. The constructor writes the field
                // directly, so no event fires there.
                if ( name != value)
                {
                    string oldname = name;
                    name = value;
                    // raise resource name changed event
                    OnNameChanged(oldname, name);
                }
            }
        }
        [Category(RESOURCE_CAT)]
        [ReadOnly(true)]
        public string Location
        {
            get
            {
                return location;
            }
            set
            {
                location = value;
                // Reference is rebuilt from Folder and Name as they stand when Location is
                // assigned, so set those two first. For example, Folder "Images" and Name
                // "logo.png" give "../Images/logo.png". Renaming afterwards does not update
                // Reference.
                reference = "../" + Folder + "/" + Name;
            }

        }
        [Category(RESOURCE_CAT)]
        [ReadOnly(true)]
        public string Reference
        {
            get
            {
                return reference;
            }
            set
            {
                reference = value;
            }
        }
        [Category(RESOURCE_CAT)]
        [ReadOnly(true)]
        public string Folder
        {
            get
            {
                return folder;
            }
            set
            {
                folder = value;
            }
        }

        /// <summary>
        /// Hidden from the property grid. It holds the path the resource was taken from.
        /// </summary>
        [Browsable(false)]
        public string Source
        {
            get
            {
                return source;
            }
            set
            {
                source = value;
            }
        }
        [Category(RESOURCE_CAT)]
        [ReadOnly(true)]
        public string FileSize
        {
            get
            {
                // Computed on each read from FileSizeBytes; this property has no setter.
                return FormatByteSize(filesizebytes);
            }
        }
        [Browsable(false)]
        public double FileSizeBytes
        {
            get
            {
                return filesizebytes;
            }
            set
            {
                filesizebytes = value;
            }
        }

        [Category(RESOURCE_CAT)]
        [ReadOnly(true)]
        public string Dimensions
        {
            get
            {
                return dimensions;
            }
            set
            {
                dimensions = value;
            }
        }

        /// <summary>
        /// Hidden from the grid; holds a UI object tied to this resource.
        /// </summary>
        [Browsable(false)]
        public TreeNode ExplorerNode
        {
            get
            {
                return explorernode;
            }
            set
            {
                explorernode = value;
            }
        }
        [Browsable(false)]
        public ScriptWindow ScriptWindow
        {
            get
            {
                return scriptwindow;
            }
            set
            {
                scriptwindow = value;
            }
        }

        #region file extensions
        /// <summary>
        /// Maps a file extension, including its leading dot and in lower case, to a folder name.
        /// The default comparer is case-sensitive, so ".JPG" is not found. The table is static and
        /// mutable, so all instances share one table.
        /// </summary>
        static public Dictionary<string, string> formats = new Dictionary<string,string>
        {
            {".jpg", "Images"},
            {".png", "Images"},
            {".gif", "Images"},
            {".bmp", "Images"},
            {".js", "Scripts"},
            {".css", "Css"}
        };

        /// <summary>
        /// Units in ascending order, each 1024 times the one before. FormatByteSize advances by
        /// adding one to the underlying byte, so this order must be kept.
        /// </summary>
        public enum FileSizeUnit : byte
        {
            B,
            KB,
            MB,
            GB,
            TB,
            PB,
            EB,
            ZB,
            YB
        }
        #endregion

        protected void OnNameChanged(string oldName, string newName)
        {
            if (NameChanged != null) NameChanged(this, oldName, newName);
        }


        /// <summary>
        /// Leaves every field at its default, so Name, Folder and Location are null until assigned.
        /// </summary>
        public CTResource()
        {
        }

        /// <summary>
        /// An empty nname takes the file name from nsource, for example "C:\pics\logo.png" gives
        /// "logo.png". Location is built as temp folder, folder and name joined with "//", for
        /// example "C:\tmp//Images//logo.png". The fields are written directly, so the Location
        /// setter does not run and Reference stays null.
        /// </summary>
        public CTResource(string nsource, string nfolder, string ntempfolder, string nname = "")
        {
            // Determine source
            source = nsource;
            // Determine destination folder
            folder = nfolder;
            // Determine the name : either given or take from source
            name = (nname == "") ? Path.GetFileName(nsource) : nname;
            // Determine location
            location = ntempfolder + "//" + nfolder + "//" + ((nname == "") ? Path.GetFileName(nsource) : nname);
        }

        public void SetFileInfo()
        {
            // Nothing changes when no file exists at Location.
            if (File.Exists(Location))
            {
                FileInfo info = new FileInfo(Location);
                // FileInfo.Length is the size in bytes.
                FileSizeBytes = info.Length;
                // Only the folder name decides whether the file is opened as an image. A file here
                // that Bitmap cannot read makes the constructor throw.
                if (Folder == "Images")
                {
                    Image img = new Bitmap(Location);
                    // Produces text such as "800 x 600". The bitmap is disposed right after so
                    // that the file is released.
                    Dimensions = img.Width + " x " + img.Height;
                    img.Dispose();
                }
            }
        }


        public static string FormatByteSize(double fileSize)
        {
            FileSizeUnit unit = FileSizeUnit.B;

            // Divides while the value is at least 1024 and a larger unit remains. For example, 500
            // gives "500 B", 1536 gives "1.5 KB" and 1048576 gives "1 MB". Past YB the number
            // simply grows.
            while (fileSize >= 1024 && unit < FileSizeUnit.YB)
            {
                fileSize /= 1024;
                unit = (FileSizeUnit)((byte)unit + 1);
            }

            // "0.##" keeps at most two decimals and drops trailing zeros: 1126/1024 ≈ 1.0996 shows
            // as "1.1". The decimal separator follows the current culture.
            return string.Format("{0:0.##} {1}", fileSize, unit);
        }

        public static string FormatByteSize(FileInfo fileInfo)
        {
            // The long length converts implicitly to double.
            return FormatByteSize(fileInfo.Length);
        }
    }

}

using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using FenreVan.Project;

namespace FenreVan.Designer
{
	public partial class ImageWizard : WizardForm
	{
		/// <summary>
		/// Holds generated image link string value. 
		/// </summary>
		public string imagelink;
		/// <summary>
		/// Constructor for working with selected component 
		/// </summary>
		/// <param name="comp"></param>
		public ImageWizard(Project.CTComponent comp)
		{
			component = comp;
			InitializeComponent();
		}

		/// <summary>
		/// Constructor for creating new component. Wizard creates new component itself.
		/// </summary>
		public ImageWizard()
		{
			InitializeComponent();
		}

		private void radioLocal_CheckedChanged(object sender, EventArgs e)
		{
			textLocal.Enabled = true;
			textUrl.Enabled = false;
			listResources.Enabled = false;
			pictureResources.Enabled = false;
		}

		private void radioUrl_CheckedChanged(object sender, EventArgs e)
		{
			textLocal.Enabled = false;
			textUrl.Enabled = true;
			listResources.Enabled = false;
			pictureResources.Enabled = false;
		}

		private void radioResources_CheckedChanged(object sender, EventArgs e)
		{
			textLocal.Enabled = false;
			textUrl.Enabled = false;
			listResources.Enabled = true;
			pictureResources.Enabled = true;
		}

		private void btnLocal_Click(object sender, EventArgs e)
		{
			openFileDialog1.Filter = Statics.FileFilter["Images"];
			if (openFileDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK)
			{
				textLocal.Text = openFileDialog1.FileName;
			}
		}

		private void InsertImage_Load(object sender, EventArgs e)
		{
			// Only resources in the "Images" folder are offered; with none, the resources option
			// stays disabled.
			List<CTResource> resources = (from r in MainForm.Current.ActiveProject.Resources where r.Folder == "Images" select r).ToList();
			if (resources.Count > 0)
			{
				radioResources.Enabled = true;
				listResources.Columns.Add("Image");

				int selected = -1;
				foreach (CTResource r in resources)
				{
					ListViewItem item = new ListViewItem();
					item.Tag = r;
					item.Name = "Image";
					item.Text = r.Name;
					listResources.Items.Add(item);
					// разметить активный ресурс.
					if (component != null && ((Project.Components.CTImage)component).Resource == r)
					{
						radioResources.Checked = true;
						selected = listResources.Items.IndexOf(item);
					}
				}

				if (selected > -1)
				{
					listResources.Items[selected].Checked = true;
					listResources.Items[selected].Selected = true;
				} 
				else 
				{
					// With no resource matching the element, the first image is preselected and
					// its preview loads through SelectedIndexChanged.
					listResources.Items[0].Checked = true;
					listResources.Items[0].Selected = true;
				}
			}

			if (component != null)
			{
				Project.Components.CTImage image = (Project.Components.CTImage)component;
				// The link OK writes back when no option gives a new one.
				imagelink = image.Location;
				// This runs after the resource list is filled, so a stored link without a resource
				// switches the dialog to the URL option.
				if (image.Resource == null & !string.IsNullOrEmpty(image.Location))
				{
					radioUrl.Checked = true;
					textUrl.Text = image.Location;
				}
			}
		}

		private void listResources_SelectedIndexChanged(object sender, EventArgs e)
		{
			// MultiSelect is off, so this loop handles at most one item and does nothing when none
			// is selected.
			foreach (ListViewItem item in listResources.SelectedItems)
			{
				CTResource res = (CTResource)item.Tag;
				pictureResources.ImageLocation = res.Location;
			}
		}

		private void btnCancel_Click(object sender, EventArgs e)
		{
			Close();
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			// Only the branch for the checked option sets imagelink; if the local path is empty or
			// no resource is selected, it keeps its earlier value, the component's own link, which
			// is written back unchanged.
			if (radioUrl.Checked)
			{
				imagelink = textUrl.Text;
			}
			if (radioLocal.Checked && !String.IsNullOrEmpty(textLocal.Text))
			{
				CTProject project = MainForm.Current.ActiveProject;

				CTResource resource = new CTResource(textLocal.Text, "Images", project.TempFolder, "");
				project.Resources.Add(resource);

				// A resource with Folder "Images" and Name "logo.png" gives "../Images/logo.png".
				imagelink = "../" + resource.Folder + "/" + resource.Name;
			}
			if (radioResources.Checked && listResources.SelectedItems.Count > 0)
			{
				CTResource res = (CTResource)listResources.SelectedItems[0].Tag;
				imagelink = "../" + res.Folder + "/" + res.Name;
			}
			// Location is written before Close because the FormClosed handler clears component.
			if (component != null)
			{
				((Project.Components.CTImage)component).Location = imagelink;
			}
			this.Close();
		}

		private void ImageWizard_FormClosed(object sender, FormClosedEventArgs e)
		{
			// Under Mono the OK button's DialogResult closes the form before btnOK_Click runs.
			if (DialogResult != DialogResult.OK) component = null;
		}
	}
}

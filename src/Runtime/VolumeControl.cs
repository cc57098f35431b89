/*
 * Shows two buttons that open pop-up master and microphone volume panels and show each channel's
 * mute state on their icons. Each panel is created on its first click, added to the main form's
 * controls and seeded from the main form's current values. Its change events then flow back to
 * mainForm. Opening one panel hides the other. The public Set methods let the main form push state
 * in: they update a panel only if it exists, but they always update the button image.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace FenreVan.Runtime
{
    public partial class VolumeControl : UserControl
    {
        private MainForm mainForm;
        /// <summary>
        /// Stays null until btnMaster is first clicked.
        /// </summary>
        public MasterVolume masterVolume;
        public MicrophoneVolume microphoneVolume;
        
        public VolumeControl(MainForm mf)
        {
            mainForm = mf;
            InitializeComponent();
            // Reads the mute states at construction, so the icons are correct before any panel
            // exists; mainForm must not be null.
            SetMasterMute(mainForm.GetMasterMute());
            SetMicrophoneMute(mainForm.GetMicrophoneMute());
        }

        #region MASTER VOLUME
        private void btnMaster_Click(object sender, EventArgs e)
        {
            if (masterVolume == null)
            {
                masterVolume = new MasterVolume();
                masterVolume.AutoSize = true;
                masterVolume.Visible = false;
                // The panel is parented to the main form, not this control, so it is not clipped
                // to this 50×52 control.
                mainForm.Controls.Add(masterVolume);
                masterVolume.SetVolume(mainForm.GetMasterVolume());
                masterVolume.SetMute(mainForm.GetMasterMute());

                masterVolume.VolumeChanged += new MasterVolume.VolumeChange(masterVolume_VolumeChanged);
                masterVolume.MuteChanged += new MasterVolume.MuteChange(masterVolume_MuteChanged);
            }
            // Each click toggles the panel between shown and hidden.
            if (masterVolume.Visible)
            {
                masterVolume.Hide();
            }
            else
            {
                // The panel is placed 60 px below the top of this control's bounds, at the same
                // left edge.
                masterVolume.Location = new System.Drawing.Point(this.Bounds.X, this.Bounds.Y + 60);
                masterVolume.BringToFront();
                masterVolume.Show();
                // This keeps at most one of the two panels visible.
                if (microphoneVolume != null) { microphoneVolume.Hide(); }
            }
        }

        private void masterVolume_MuteChanged()
        {
            // Sends the panel's mute state to the main form and switches the button icon to match.
            mainForm.SetMasterMute(masterVolume.muted);
            SetMasterImage(masterVolume.muted);
        }

        private void masterVolume_VolumeChanged()
        {
            mainForm.SetMasterVolume(masterVolume.volume);
        }

        public void SetMasterVolume(short val)
        {
            // If the panel does not exist yet, the value is dropped; the panel reads the current
            // volume from mainForm when it is created.
            if (masterVolume != null) { masterVolume.SetVolume(val); }   
        }

        public void SetMasterMute(bool state)
        {
            if (masterVolume != null) { masterVolume.SetMute(state); }
            // The icon updates even when no panel has been created.
            SetMasterImage(state);
        }

        private void SetMasterImage(bool state)
        {
            if (state)
            {
                btnMaster.Image = FenreVan.Properties.Resources.MasterMuteOn;
            }
            else
            {
                btnMaster.Image = FenreVan.Properties.Resources.MasterMuteOff;
            }

        }
        #endregion

        #region MICROPHONE VOLUME
        /// <summary>
        /// Works the same way as btnMaster_Click, but for the microphone panel, and hides the
        /// master panel when it opens.
        /// </summary>
        private void btnMicrophone_Click(object sender, EventArgs e)
        {
            if (microphoneVolume == null)
            {
                microphoneVolume = new MicrophoneVolume();
                microphoneVolume.AutoSize = true;
                microphoneVolume.Visible = false;
                mainForm.Controls.Add(microphoneVolume);
                microphoneVolume.SetVolume(mainForm.GetMicrophoneVolume());
                microphoneVolume.SetMute(mainForm.GetMicrophoneMute());

                microphoneVolume.VolumeChanged += new MicrophoneVolume.VolumeChange(microphoneVolume_VolumeChanged);
                microphoneVolume.MuteChanged += new MicrophoneVolume.MuteChange(microphoneVolume_MuteChanged);
            }
            if (microphoneVolume.Visible)
            {
                microphoneVolume.Hide();
            }
            else
            {
                microphoneVolume.Location = new System.Drawing.Point(this.Bounds.X, this.Bounds.Y + 60);
                microphoneVolume.BringToFront();
                microphoneVolume.Show();
                if (masterVolume != null) { masterVolume.Hide(); }
            }
        }

        private void microphoneVolume_MuteChanged()
        {
            // Sends the microphone mute state to the main form and switches the icon to match.
            mainForm.SetMicrophoneMute(microphoneVolume.muted);
            SetMicrophoneImage(microphoneVolume.muted);
        }

        private void microphoneVolume_VolumeChanged()
        {
            mainForm.SetMicrophoneVolume(microphoneVolume.volume);
        }

        public void SetMicrophoneVolume(short val)
        {
            // Dropped when the panel does not exist; creating the panel reads the value from
            // mainForm.
            if (microphoneVolume != null) { microphoneVolume.SetVolume(val); }  
        }

        public void SetMicrophoneMute(bool state)
        {
            if (microphoneVolume != null) {  microphoneVolume.SetMute(state); }
            // The microphone icon updates whether or not the panel exists.
            SetMicrophoneImage(state);
        }

        private void SetMicrophoneImage(bool state)
        {
            if (state)
            {
                btnMicrophone.Image = FenreVan.Properties.Resources.MicMuteOn;
            }
            else
            {
                btnMicrophone.Image = FenreVan.Properties.Resources.MicMuteOff;
            }

        }
        #endregion
    }
}

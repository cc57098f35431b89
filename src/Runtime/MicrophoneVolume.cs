/*
 * Pairs a vertical 0 to 100 track bar with a mute button. User actions update the public fields
 * and then raise VolumeChanged or MuteChanged. SetVolume and SetMute only update the display and
 * fields, so a value that comes from outside can be mirrored without raising the events again.
 */
using FenreVan.Properties;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace FenreVan.Runtime
{
    public partial class MicrophoneVolume : UserControl
    {
        public bool muted = false;
        public short volume = 0;
         
        public MicrophoneVolume()
        {
            InitializeComponent();
        }

        public void SetVolume(short val)
        {
            // Values outside 0 to 100 are ignored, which leaves both the bar and the volume field
            // unchanged.
            if (val >= 0 && val <= 100)
            {
                this.tbMicrophone.Value = val;
                this.volume = val;
            }
        }

        public void SetMute(bool mute) 
        {
            muted = mute;
            if (!muted)
            {
                btnMute.Image = Resources.MicMuteOff;
            }
            else
            {
                btnMute.Image = Resources.MicMuteOn; 
            }
        }

        private void tbMicrophone_Scroll(object sender, EventArgs e)
        {
            SetVolume((short)tbMicrophone.Value);
            // The event carries no argument, so listeners read the new value from the volume
            // field.
            VolumeChanged();
        }

        private void btnMute_Click(object sender, EventArgs e)
        {
            SetMute(!muted);
            MuteChanged();
        }

        public delegate void VolumeChange();
        public delegate void MuteChange();

        public event VolumeChange VolumeChanged;
        public event MuteChange MuteChanged;
    }
}

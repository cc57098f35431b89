/*
 * Holds the main window's state, location and size for XML storage under a Settings root. With no
 * stored values, a window starts at location 0,0 with size 800 by 600.
 */
namespace FenreVan.Project {
  using System;

  using System.Xml.Serialization;

  using System.Windows.Forms;
  using System.Drawing;

  [Serializable]
  [XmlRoot("Settings")]
  public class CTWindowSettings {

    /// <summary>
    /// Left at FormWindowState.Normal, the enum's zero value, until a stored value is read.
    /// </summary>
    private FormWindowState windowState;
    private Point windowLocation = new Point() { X = 0, Y = 0 };
    private Size windowSize = new Size() { Width = 800, Height = 600 };

    public CTWindowSettings() {
    }

    [XmlElement("WindowState")]
    public FormWindowState WindowState {
      get {
        return windowState;
      }
      set {
        windowState = value;
      }
    }

    [XmlElement("WindowLocation")]
    public Point WindowLocation {
      get {
        return windowLocation;
      }
      set {
        windowLocation = value;
      }
    }

    [XmlElement("WindowSize")]
    public Size WindowSize {
      get {
        return windowSize;
      }
      set {
        windowSize = value;
      }
    }

  }
}

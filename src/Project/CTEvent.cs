namespace FenreVan.Project {
  using System.ComponentModel;
  using System.Xml.Serialization;

  /// <summary>
  /// Script code of a screen for one event (Type, e.g. "click") of one control (Control, the
  /// component's Id), or a renderer of a control. Component is the control's class name.
  /// </summary>
  public class CTEvent : INotifyPropertyChanged {
    private string control, type, handler, component;

    public event PropertyChangedEventHandler PropertyChanged;

    protected void OnPropertyChanged(string name) {
      PropertyChangedEventHandler handler = PropertyChanged;
      if (handler != null)
        handler(this, new PropertyChangedEventArgs(name));
    }

    [XmlAttribute("Control")]
    public string Control {
      get { return control; }
      set {
        control = value;
        OnPropertyChanged("Control");
      }
    }

    [XmlAttribute("Type")]
    public string Type {
      get { return type; }
      set {
        type = value;
        OnPropertyChanged("Type");
      }
    }

    [XmlAttribute("Component")]
    public string Component {
      get { return component; }
      set {
        component = value;
        OnPropertyChanged("Component");
      }
    }

    [XmlText]
    public string Handler {
      get { return handler; }
      set {
        handler = value;
        OnPropertyChanged("Handler");
      }
    }

    public CTEvent() {
    }

    /// <summary>
    /// A copy without the subscribers of PropertyChanged.
    /// </summary>
    public CTEvent(CTEvent evt) {
      control = evt.Control;
      type = evt.Type;
      handler = evt.Handler;
      component = evt.Component;
    }
  }
}

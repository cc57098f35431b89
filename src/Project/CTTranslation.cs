/*
 * Models translated text entries keyed by screen and selector. CTTranslation reports changes to
 * its screen, selector and value through TranslationChanged, passing the previous value.
 * CTTranslationLine groups the translations of one selector, so that renaming the line's selector
 * is pushed into each of them.
 */
namespace FenreVan.Project {
  using System.Collections.Concurrent;

  public class CTTranslation {
    private string screen, selector, val, language;

    public event TranslationChangedHandler TranslationChanged;
    public delegate void TranslationChangedHandler(object sender, string property, string oldvalue);

    public string Screen {
      get {
        return screen;
      }
      // The old value is captured before the store, so handlers can still find the entry under its
      // former key. The event fires even when the value is unchanged.
      set {
        string old = screen;
        screen = value;
        this.OnTranslationChanged("Screen", old);
      }
    }

    public string Selector {
      get {
        return selector;
      }
      set {
        string old = selector;
        selector = value;
        this.OnTranslationChanged("Selector", old);
      }
    }

    public string Val {
      get {
        return val;
      }
      set {
        string old = val;
        val = value;
        this.OnTranslationChanged("Val", old);
      }
    }

    public string Language {
      get {
        return language;
      }
      set {
        language = value;
      }
    }

    /// <summary>
    /// A screen of "*" drops the screen part. Screen main with selector title gives "[main.title]",
    /// while screen "*" gives "[title]".
    /// </summary>
    public string FullSelector {
      get {
        if (screen == "*") {
          return string.Format("[{0}]", selector);
        } else {
          return string.Format("[{0}.{1}]", screen, selector);
        }
      }
    }

    protected void OnTranslationChanged(string PropertyName, string OldValue) {
      if (TranslationChanged != null) {
        TranslationChanged(this, PropertyName, OldValue);
      }
    }


  }


  public class CTTranslationLine {
    public string Screen { get; set; }
    private string selector;
    public string Selector {
      get {
        return selector;
      }
      set {
        // Only a real change is pushed down, and each CTTranslation then raises its own
        // TranslationChanged with the old selector. Screen is not pushed down this way.
        if (selector != value) {
          selector = value;
          foreach (CTTranslation t in translations) {
            t.Selector = selector;
          }
        }
      }
    }

    public string FullSelector {
      get {
        if (Screen == "*") {
          return string.Format("[{0}]", selector);
        } else {
          return string.Format("[{0}.{1}]", Screen, selector);
        }
      }
    }

    private ObservableCollectionEx<CTTranslation> translations = new ObservableCollectionEx<CTTranslation>();
    public ObservableCollectionEx<CTTranslation> Translations {
      get { return translations; }
    }

  }
}

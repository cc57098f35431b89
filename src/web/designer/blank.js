// Functions of this script can be called from the screens' events, e.g.
// function nextScreen() { FenreVan.GoToNextScreen(); }

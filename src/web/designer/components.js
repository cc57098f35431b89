// The components' look in the designer's preview: hidden components (isvisible="false") are shown
// dimmed, and an empty calendar shows its name. The body is already filled when this runs.
function FenreVan_previewComponents() {
  var divs = document.getElementsByTagName('div');
  for (var i = 0; i < divs.length; i++) {
    var div = divs[i];
    if ((' ' + div.className + ' ').indexOf(' component ') < 0) continue;
    if (String(div.getAttribute('isvisible')).toLowerCase() == 'false') div.className += ' hiddencomponent';
    if (div.getAttribute('data-role') == 'CTCalendar') {
      var calendars = div.getElementsByTagName('div');
      if (calendars.length > 0 && calendars[0].innerHTML == '') calendars[0].innerHTML = 'Calendar';
    }
  }
}
FenreVan_previewComponents();

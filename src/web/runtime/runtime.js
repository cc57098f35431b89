// The interview page's functions that the C# side calls (Runtime/ScreenWindow.cs and
// ScriptingObject, through InvokeScript). The screen's components are div.component elements
// (data-role = the component's class, see Project/Components) inside div#content.

function FenreVan_components() {
  var result = [], divs = document.getElementsByTagName('div');
  for (var i = 0; i < divs.length; i++) {
    if ((' ' + divs[i].className + ' ').indexOf(' component ') >= 0) result.push(divs[i]);
  }
  return result;
}

// The element to show or hide for an id: a component, or the item (radio button, check box) of a group.
function FenreVan_visibleElement(id) {
  var element = document.getElementById(id);
  if (element && element.parentNode && element.parentNode.className == 'item') element = element.parentNode;
  return element;
}

function FenreVan_ShowComponent(id) {
  var element = FenreVan_visibleElement(id);
  if (element) element.style.display = '';
}

function FenreVan_HideComponent(id) {
  var element = FenreVan_visibleElement(id);
  if (element) element.style.display = 'none';
}

// Locks (disables) or unlocks every field of the screen; fields disabled by the screen itself stay so.
function FenreVan_setScreenLocked(locked) {
  var tags = ['input', 'select', 'textarea', 'button'];
  for (var t = 0; t < tags.length; t++) {
    var fields = document.getElementsByTagName(tags[t]);
    for (var i = 0; i < fields.length; i++) {
      var field = fields[i];
      if (field.getAttribute('data-disabled') === null) field.setAttribute('data-disabled', field.disabled ? 'true' : 'false');
      field.disabled = locked || field.getAttribute('data-disabled') == 'true';
    }
  }
  jQuery(document.body).toggleClass('locked', !!locked);
}

// Whether a visible required component (isrequired="true") has a value.
function FenreVan_hasValue(component) {
  var inputs = component.getElementsByTagName('input');
  var role = component.getAttribute('data-role');
  if (role == 'CTRadioGroup' || role == 'CTCheckboxGroup') {
    for (var i = 0; i < inputs.length; i++) if (inputs[i].checked) return true;
    return false;
  }
  if (role == 'CTDatagrid') return component.getElementsByTagName('tbody')[0].getElementsByClassName('selected').length > 0;
  var field = inputs[0] || component.getElementsByTagName('textarea')[0] || component.getElementsByTagName('select')[0];
  return !field || /\S/.test(field.value);
}

// Marks the required components without a value (showing their requiredtext) and returns
// whether there are none; text fields of type Email must hold an e-mail address.
function FenreVan_ValidateScreen() {
  var valid = true, components = FenreVan_components();
  for (var i = 0; i < components.length; i++) {
    var component = components[i];
    var message = component.getElementsByClassName('requiredtext')[0];
    if (message) component.removeChild(message);
    component.className = component.className.replace(/\s*\binvalid\b/g, '');
    if (component.style.display == 'none') continue;
    var ok = component.getAttribute('isrequired') != 'true' || FenreVan_hasValue(component);
    var input = component.getElementsByTagName('input')[0];
    if (ok && component.getAttribute('data-type') == 'Email' && /\S/.test(input.value)) ok = /^[^@\s]+@[^@\s]+\.[^@\s]+$/.test(input.value);
    if (!ok) {
      valid = false;
      component.className += ' invalid';
      message = document.createElement('span');
      message.className = 'requiredtext';
      message.appendChild(document.createTextNode(component.getAttribute('requiredtext') || 'Required'));
      component.appendChild(message);
    }
  }
  return valid;
}

// The screen's events and renderers (CTScreen.Events, Renderers), written into the page's head
// by CTScreen.RuntimePage: an event's handler runs when the component is clicked ("click") or its
// selection changes ("selectionchange", after the variables are set); a renderer runs once the
// components are bound, with the component's element as this.
function FenreVan_bindEvent(id, type, handler) {
  jQuery(function () {
    var component = jQuery(document.getElementById(id));
    if (type != 'selectionchange') component.on(type, handler);
    else if (component.attr('data-role') == 'CTDatagrid') component.on('click', 'tbody tr', handler);
    else component.on('change', handler);
  });
}

function FenreVan_bindRenderer(id, renderer) {
  jQuery(function () { renderer.call(document.getElementById(id)); });
}

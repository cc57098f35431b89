// The designer's preview of a screen (Designer/ScreenWindow.cs fills the body of blank.html, sets
// the body id to the screen id and adds this script). The C# side calls SelectComponent and
// RemoveSelection; selecting, moving and resizing a component with the mouse, and the position of
// a right click (for the "Add" menu), are reported to window.external:
//   SelectComponent(screenId, componentId)        a component was clicked ("" for the screen)
//   SetComponentStyle(screenId, componentId, style) a component was moved or resized (its div's style)
//   SetClickPosition(screenId, x, y)              a right click, in page pixels
var FenreVan_selected = null;
var FenreVan_drag = null;

// The component div an element belongs to, or null.
function FenreVan_getComponent(element) {
  while (element && element.nodeType == 1) {
    if ((' ' + element.className + ' ').indexOf(' component ') >= 0) return element;
    element = element.parentNode;
  }
  return null;
}

// Marks the component as selected and gives it a resize handle. scroll brings it into view.
function SelectComponent(screenId, componentId, scroll) {
  RemoveSelection();
  var element = document.getElementById(componentId);
  if (!element) return false;
  element.className += ' selected';
  var handle = document.createElement('div');
  handle.className = 'resizehandle';
  element.appendChild(handle);
  FenreVan_selected = element;
  if (scroll && element.scrollIntoView) element.scrollIntoView(false);
  return true;
}

function RemoveSelection() {
  var element = FenreVan_selected;
  if (element) {
    element.className = element.className.replace(/\s*\bselected\b/g, '');
    for (var i = element.childNodes.length - 1; i >= 0; i--) {
      if (element.childNodes[i].className == 'resizehandle') element.removeChild(element.childNodes[i]);
    }
  }
  FenreVan_selected = null;
}

function FenreVan_event(e) {
  e = e || window.event;
  return {
    target: e.target || e.srcElement,
    x: e.pageX !== undefined ? e.pageX : e.clientX + document.documentElement.scrollLeft,
    y: e.pageY !== undefined ? e.pageY : e.clientY + document.documentElement.scrollTop,
    button: e.which ? e.which : (e.button == 2 ? 3 : 1)
  };
}

function FenreVan_snap(value) {
  return Math.round(value / 5) * 5;
}

document.onmousedown = function (e) {
  var ev = FenreVan_event(e);
  var screenId = document.body.id;
  if (ev.button == 3) {
    window.external.SetClickPosition(screenId, ev.x, ev.y);
    return true;
  }
  var component = FenreVan_getComponent(ev.target);
  if (!component) {
    RemoveSelection();
    window.external.SelectComponent(screenId, '');
    return true;
  }
  if (component != FenreVan_selected) {
    SelectComponent(screenId, component.id, false);
    window.external.SelectComponent(screenId, component.id);
  }
  FenreVan_drag = {
    element: component, resize: ev.target.className == 'resizehandle', moved: false, x: ev.x, y: ev.y,
    left: component.offsetLeft, top: component.offsetTop, width: component.offsetWidth, height: component.offsetHeight
  };
  return false;
};

document.onmousemove = function (e) {
  var drag = FenreVan_drag;
  if (!drag) return true;
  var ev = FenreVan_event(e);
  var dx = ev.x - drag.x, dy = ev.y - drag.y;
  if (dx == 0 && dy == 0) return false;
  drag.moved = true;
  if (drag.resize) {
    drag.element.style.width = Math.max(5, FenreVan_snap(drag.width + dx)) + 'px';
    drag.element.style.height = Math.max(5, FenreVan_snap(drag.height + dy)) + 'px';
  } else {
    drag.element.style.left = FenreVan_snap(drag.left + dx) + 'px';
    drag.element.style.top = FenreVan_snap(drag.top + dy) + 'px';
  }
  return false;
};

document.onmouseup = function () {
  var drag = FenreVan_drag;
  FenreVan_drag = null;
  if (drag && drag.moved) {
    window.external.SetComponentStyle(document.body.id, drag.element.id, drag.element.style.cssText);
  }
  return true;
};

// Links and buttons do nothing in the preview.
document.onclick = function (e) {
  return !FenreVan_getComponent(FenreVan_event(e).target);
};

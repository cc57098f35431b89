// Shared by the interview page's scripts and by the C# side (ScriptingObject and
// Runtime/ScreenWindow.cs call these through InvokeScript). FenreVan is the program's scripting
// object (window.external).
var FenreVan = window.external;

// Arrays: a page array or an array variable of FenreVan.Variables (Length, GetItem, SetItem, Clear).
function FenreVan_IsArray(value) {
  return Object.prototype.toString.call(value) == '[object Array]';
}

function FenreVan_GetArrayLength(array) {
  if (array === null || array === undefined) return 0;
  return FenreVan_IsArray(array) ? array.length : array.Length;
}

function FenreVan_GetArrayItem(array, index) {
  return FenreVan_IsArray(array) ? array[index] : array.GetItem(index);
}

// Replaces the items of array by those of json, a JSON array (a query's result column).
function FenreVan_SetArrayItems(array, json) {
  var items = JSON.parse(json);
  if (FenreVan_IsArray(array)) {
    array.length = 0;
    for (var i = 0; i < items.length; i++) array.push(items[i]);
  } else {
    array.Clear();
    for (var j = 0; j < items.length; j++) array.SetItem(j, items[j], true);
  }
}

// Variable listeners: FenreVan.AddVariableListener(name, fn) (ScriptingObject) lands here; fn is a
// function or the name of one, called with the variable's name when the variable changes.
var FenreVan_variableListeners = {};

function FenreVan_addVariableListener(variable, listener) {
  if (!FenreVan_variableListeners[variable]) FenreVan_variableListeners[variable] = [];
  FenreVan_variableListeners[variable].push(listener);
}

// Called by the C# side (Runtime/ScreenWindow.cs) after a variable changed.
function FenreVan_onVariableChanged(variable) {
  var listeners = FenreVan_variableListeners[variable] || [];
  for (var i = 0; i < listeners.length; i++) {
    var listener = typeof listeners[i] == 'string' ? window[listeners[i]] : listeners[i];
    listener(variable);
  }
}

// A variable's value, or null for an unknown name.
function FenreVan_getVariable(name) {
  try {
    var value = FenreVan.Variables[name];
    return value === undefined ? null : value;
  } catch (e) {
    return null;
  }
}

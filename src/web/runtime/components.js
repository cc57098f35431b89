// Binds the screen's components (div.component, data-role = class in Project/Components) to the
// project's variables (FenreVan.Variables, written through FenreVan.SetVariable), translates their
// texts to the active language, and sets up masks, date pickers, calendars and data grids.
// A component's variable attributes: variable (text field, text area, date/time), variablevalue
// and variabletext (selected value and text of a radio group, check box group, list box; selected
// row of a data grid), variableitemsvalue and variableitemslabel (array variables giving the items,
// with uselinked="true"), events (calendar: the events as JSON).

function FenreVan_setVariable(name, value) {
  if (name) FenreVan.SetVariable(name, value === null ? '' : String(value));
}

function FenreVan_attr(element, name) {
  var value = element.getAttribute(name);
  return value === null ? '' : value;
}

// Fills element's text from the translation of its id, where there is one.
function FenreVan_translate(screenId, id, element, property) {
  var text = FenreVan.TranslateComponent(screenId, id);
  if (element && text) element[property] = text;
}

// The items of a linked group: {value, label} from the array variables.
function FenreVan_linkedItems(component) {
  var values = FenreVan_getVariable(FenreVan_attr(component, 'variableitemsvalue'));
  var labels = FenreVan_getVariable(FenreVan_attr(component, 'variableitemslabel')) || values;
  var items = [];
  for (var i = 0; values && i < FenreVan_GetArrayLength(values); i++) {
    items.push({ value: FenreVan_GetArrayItem(values, i), label: FenreVan_GetArrayItem(labels, i) });
  }
  return items;
}

// Text field, text area, date/time: the field shows its variable and sets it when changed.
function FenreVan_bindField(component, field) {
  var variable = FenreVan_attr(component, 'variable');
  var role = component.getAttribute('data-role');
  if (component.getAttribute('emptytext')) field.setAttribute('placeholder', component.getAttribute('emptytext'));
  if (role == 'CTTextfield') {
    var type = FenreVan_attr(component, 'data-type'), mask = FenreVan_attr(component, 'data-mask');
    if (type == 'Date') mask = '99-99-9999';
    if (type == 'DateTime') mask = '99-99-9999 99:99';
    if (mask && (type == 'Custom' || type == 'Date' || type == 'DateTime')) jQuery(field).mask(mask);
    var chars = type == 'Numeric' ? '[0-9.,-]' : FenreVan_attr(component, 'char-mask');
    if (chars) {
      jQuery(field).keypress(function (e) {
        return e.which < 32 || new RegExp('^' + chars + '$').test(String.fromCharCode(e.which));
      });
    }
  }
  var format = FenreVan_attr(component, 'format') || 'd-m-Y H:i';
  if (role == 'CTDateTime') {
    jQuery(field).datetimepicker({
      format: format,
      datepicker: component.getAttribute('datepicker') != 'true',
      timepicker: component.getAttribute('timepicker') != 'true',
      mask: component.getAttribute('showmask') == 'true'
    });
  }
  if (!variable) return;
  // A DateTime variable comes as a COM date (typeof 'date') in the IE engine, as a Date elsewhere.
  var isDate = function (value) { return value instanceof Date || typeof value == 'date'; };
  var show = function () {
    var value = FenreVan_getVariable(variable);
    if (isDate(value)) value = new DateFormatter().formatDate(new Date(value), format);
    if (value !== null && String(value) != field.value) field.value = value;
  };
  show();
  FenreVan_addVariableListener(variable, show);
  jQuery(field).change(function () {
    if (role == 'CTDateTime' && isDate(FenreVan_getVariable(variable))) {
      var date = new DateFormatter().parseDate(field.value, format);
      if (date) FenreVan.Variables[variable] = date.getVarDate ? date.getVarDate() : date;
    } else {
      FenreVan_setVariable(variable, field.value);
    }
  });
}

// Radio group, check box group, list box: the selection shows variablevalue and sets variablevalue
// and variabletext (several items joined with ';').
function FenreVan_bindGroup(component, screenId) {
  var role = component.getAttribute('data-role');
  var select = component.getElementsByTagName('select')[0];
  if (component.getAttribute('uselinked') == 'true') {
    var items = FenreVan_linkedItems(component), i;
    if (select) {
      select.innerHTML = '';
      for (i = 0; i < items.length; i++) select.options.add(new Option(items[i].label, items[i].value));
    } else {
      var type = role == 'CTRadioGroup' ? 'radio' : 'checkbox';
      jQuery(component).children('.item').remove();
      for (i = 0; i < items.length; i++) {
        var id = component.id + '_' + i;
        jQuery('<div class="item"></div>').append(jQuery('<input type="' + type + '" />').attr({ id: id, name: component.id, value: items[i].value }))
          .append(jQuery('<label></label>').attr('for', id).text(items[i].label)).appendTo(component);
      }
    }
  }
  var choices = select ? select.options : component.getElementsByTagName('input');
  var label = function (choice) {
    if (select) return choice.text;
    var labels = component.getElementsByTagName('label');
    for (var j = 0; j < labels.length; j++) if (labels[j].htmlFor == choice.id) return labels[j].innerHTML;
    return '';
  };
  var variable = FenreVan_attr(component, 'variablevalue');
  var show = function () {
    var value = FenreVan_getVariable(variable);
    if (value === null) return;
    var values = String(value).split(';');
    for (var j = 0; j < choices.length; j++) {
      var on = jQuery.inArray(choices[j].value, values) >= 0;
      if (select) choices[j].selected = on; else choices[j].checked = on;
    }
  };
  if (variable) {
    show();
    FenreVan_addVariableListener(variable, show);
  }
  jQuery(select || choices).change(function () {
    var values = [], texts = [];
    for (var j = 0; j < choices.length; j++) {
      if (select ? choices[j].selected : choices[j].checked) {
        values.push(choices[j].value);
        texts.push(label(choices[j]));
      }
    }
    FenreVan_setVariable(variable, values.join(';'));
    FenreVan_setVariable(FenreVan_attr(component, 'variabletext'), texts.join(';'));
  });
}

// Data grid: one row per item of the columns' array variables (th variablevalue); a click selects
// a row and sets variablevalue to its index (several joined with ';' with multiselect="true").
function FenreVan_bindDatagrid(component) {
  var columns = component.getElementsByTagName('th');
  var tbody = component.getElementsByTagName('tbody')[0];
  var fill = function () {
    var rows = 0, c, arrays = [];
    for (c = 0; c < columns.length; c++) {
      arrays.push(FenreVan_getVariable(columns[c].getAttribute('variablevalue')));
      if (arrays[c]) rows = Math.max(rows, FenreVan_GetArrayLength(arrays[c]));
    }
    tbody.innerHTML = '';
    for (var r = 0; r < rows; r++) {
      var row = tbody.insertRow(-1);
      for (c = 0; c < columns.length; c++) {
        var value = arrays[c] && r < FenreVan_GetArrayLength(arrays[c]) ? FenreVan_GetArrayItem(arrays[c], r) : '';
        row.insertCell(-1).appendChild(document.createTextNode(value === null ? '' : value));
      }
    }
  };
  fill();
  for (var c = 0; c < columns.length; c++) {
    if (columns[c].getAttribute('variablevalue')) FenreVan_addVariableListener(columns[c].getAttribute('variablevalue'), fill);
  }
  jQuery(tbody).on('click', 'tr', function () {
    if (component.getAttribute('multiselect') != 'true') jQuery(tbody).children('tr').not(this).removeClass('selected');
    jQuery(this).toggleClass('selected');
    var selected = [];
    jQuery(tbody).children('tr').each(function (index) { if (jQuery(this).hasClass('selected')) selected.push(index); });
    FenreVan_setVariable(FenreVan_attr(component, 'variablevalue'), selected.join(';'));
  });
}

// Calendar: fullcalendar with the events of the variable named by events (JSON), or of the
// Google calendar (type="Google").
function FenreVan_bindCalendar(component) {
  var div = jQuery(component).children('.calendar');
  if (component.getAttribute('showcalendar') == 'false') div.hide();
  var events = function () {
    var json = component.getAttribute('type') == 'Google'
      ? FenreVan.GetCalendarEvents(component.id)
      : FenreVan_getVariable(FenreVan_attr(component, 'events'));
    var list = json ? JSON.parse(json) : [];
    // The calendar's start and end come as "new Date(y,m,d,h,min)" text, months zero-based.
    for (var i = 0; i < list.length; i++) {
      jQuery.each(['start', 'end'], function (k, key) {
        var n = /^new Date\((\d+),(\d+),(\d+),(\d+),(\d+)\)$/.exec(list[i][key]);
        if (n) list[i][key] = new Date(n[1], n[2], n[3], n[4], n[5]);
      });
    }
    return list;
  };
  div.fullCalendar({ events: function (start, end, timezone, callback) { callback(events()); } });
  if (component.getAttribute('events')) {
    FenreVan_addVariableListener(component.getAttribute('events'), function () { div.fullCalendar('refetchEvents'); });
  }
}

jQuery(function () {
  var screenId = document.body.id;
  var components = FenreVan_components();
  for (var i = 0; i < components.length; i++) {
    var component = components[i], role = component.getAttribute('data-role');
    jQuery(component).find('[isvisible]').addBack('[isvisible]').each(function () {
      if (this.getAttribute('isvisible').toLowerCase() == 'false') FenreVan_HideComponent(this.id);
    });

    if (role == 'CTLabel') FenreVan_translate(screenId, component.id, component.getElementsByTagName('label')[0], 'innerHTML');
    if (role == 'CTLink') FenreVan_translate(screenId, component.id, component.getElementsByTagName('a')[0], 'innerHTML');
    if (role == 'CTButton') FenreVan_translate(screenId, component.id, component.getElementsByTagName('input')[0], 'value');
    var caption = jQuery(component).children('.caption')[0];
    if (caption) FenreVan_translate(screenId, component.id, caption, 'innerHTML');
    jQuery(component).find('label[for]').each(function () { FenreVan_translate(screenId, this.htmlFor, this, 'innerHTML'); });
    jQuery(component).find('option[id], th[id]').each(function () { FenreVan_translate(screenId, this.id, this, 'innerHTML'); });

    if (role == 'CTTextfield' || role == 'CTDateTime') FenreVan_bindField(component, component.getElementsByTagName('input')[0]);
    if (role == 'CTTextarea') FenreVan_bindField(component, component.getElementsByTagName('textarea')[0]);
    if (role == 'CTRadioGroup' || role == 'CTCheckboxGroup' || role == 'CTListbox') FenreVan_bindGroup(component, screenId);
    if (role == 'CTDatagrid') FenreVan_bindDatagrid(component);
    if (role == 'CTCalendar') FenreVan_bindCalendar(component);
  }
});

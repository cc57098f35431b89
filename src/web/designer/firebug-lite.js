// A small console panel for the designer's preview, in place of Firebug Lite (which has no npm
// package): the "Firebug" extension of a screen (CTScreen.addFirebug) loads this file, with its
// options as the script tag's text, e.g. { overrideConsole: false, startOpened: true }.
// Script errors, and console.log/info/warn/error where the page has no console of its own (or
// overrideConsole is set), are written to a panel at the bottom of the page.
(function () {
  var scripts = document.getElementsByTagName('script'), options = {};
  for (var i = 0; i < scripts.length; i++) {
    if (/firebug-lite\.js$/.test(scripts[i].src) && /\S/.test(scripts[i].text)) options = eval('(' + scripts[i].text + ')');
  }
  var panel = document.createElement('div');
  panel.id = 'FirebugLite';
  panel.style.cssText = 'position:fixed;left:0;right:0;bottom:0;height:150px;overflow:auto;z-index:10000;' +
    'background:#fff;border-top:1px solid #999;font:12px monospace;display:' + (options.startOpened === false ? 'none' : 'block');
  document.body.appendChild(panel);

  function write(level, text) {
    var line = document.createElement('div');
    line.style.color = level == 'error' ? '#c00' : level == 'warn' ? '#960' : '#000';
    line.appendChild(document.createTextNode(text));
    panel.appendChild(line);
    panel.scrollTop = panel.scrollHeight;
  }

  var original = window.console;
  if (!original || options.overrideConsole) {
    var console = {};
    var levels = ['log', 'info', 'warn', 'error', 'debug'];
    for (var j = 0; j < levels.length; j++) {
      (function (level) {
        console[level] = function () {
          write(level, Array.prototype.join.call(arguments, ' '));
          if (original && original[level]) original[level].apply(original, arguments);
        };
      })(levels[j]);
    }
    window.console = console;
  }
  var onerror = window.onerror;
  window.onerror = function (message, url, line) {
    write('error', message + ' (' + url + ':' + line + ')');
    return onerror ? onerror.apply(this, arguments) : false;
  };
})();

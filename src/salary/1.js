/* Placeholder. Global.asax maps the script name "jquery" (used by the validators' unobtrusive
   client script) to this file, ~/1.js. The site ships no copy of jQuery: put one here for the
   validators to check input in the browser; the server checks it either way. */

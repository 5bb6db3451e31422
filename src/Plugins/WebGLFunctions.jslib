mergeInto(LibraryManager.library, {

  // opens the URL in a new tab
  OpenURL: function (str) {
    window.open(UTF8ToString(str), "_blank");
  },

  // closes the page
  CloseWebPage: function () {
    window.close();
  },

});

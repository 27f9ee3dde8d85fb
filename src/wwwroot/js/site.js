// The page scripts that the components call through IJSRuntime.

window.branding = {
    setTitle: function (title) {
        document.title = title;
    }
};

window.layout = {
    // Reveals or hides the sidebar, and the overlay (cache) over the main area with it.
    toggleSidebar: function () {
        document.getElementById("sidebar").classList.toggle("revealed");
        layout.checkSidebar();
    },

    // After a render, makes the overlay match the sidebar's state.
    checkSidebar: function () {
        var revealed = document.getElementById("sidebar").classList.contains("revealed");

        document.getElementById("cache").classList.toggle("revealed", revealed);
    }
};

window.syntax = {
    // Highlights the code blocks that are not highlighted yet.
    highlight: function () {
        document.querySelectorAll("pre code:not([data-highlighted])").forEach(function (block) {
            hljs.highlightElement(block);
        });
    }
};

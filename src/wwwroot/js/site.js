// The page scripts that the components call through IJSRuntime.

window.branding = {
    setTitle: function (title) {
        document.title = title;
    }
};

window.layout = {
    // Reveals or hides the sidebar, and the overlay (cache) over the main area with it.
    toggleSidebar: function () {
        var sidebar = document.getElementById("sidebar");

        if (sidebar) {
            sidebar.classList.toggle("revealed");
        }

        layout.checkSidebar();
    },

    // After a render, makes the overlay match the sidebar's state.
    checkSidebar: function () {
        var sidebar = document.getElementById("sidebar");
        var cache = document.getElementById("cache");

        if (cache) {
            cache.classList.toggle("revealed", !!sidebar && sidebar.classList.contains("revealed"));
        }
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

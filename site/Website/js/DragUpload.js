/* DragUpload.js: loaded by the console's pages; none of their markup or inline scripts calls anything of it, so it holds nothing. */

// Response filter for the pages of the query builder (ActiveQueryBuilder, under /ActiveQueryBuilder/): links the
// site's own stylesheet for it, css/aqb/Custom.css, into the page head.
using System.IO;
using System.Text;

namespace LS
{
    public class AqbStyleFilter : Stream
    {
        private readonly Stream _inner;
        private readonly MemoryStream _buffer = new MemoryStream();

        public AqbStyleFilter(Stream inner) { _inner = inner; }

        public static bool AppliesTo(string path) => path != null && path.IndexOf("/ActiveQueryBuilder/", System.StringComparison.OrdinalIgnoreCase) >= 0;

        public override void Write(byte[] buffer, int offset, int count) => _buffer.Write(buffer, offset, count);

        public override void Flush() { }

        public override void Close()
        {
            var html = Encoding.UTF8.GetString(_buffer.ToArray());
            var at = html.IndexOf("</head>", System.StringComparison.OrdinalIgnoreCase);
            if (at >= 0) html = html.Insert(at, "<link rel=\"stylesheet\" type=\"text/css\" href=\"" + General.PathPrefix() + "css/aqb/Custom.css\" />");
            var bytes = Encoding.UTF8.GetBytes(html);
            _inner.Write(bytes, 0, bytes.Length);
            _inner.Close();
            base.Close();
        }

        public override bool CanRead => false;
        public override bool CanSeek => false;
        public override bool CanWrite => true;
        public override long Length => _buffer.Length;
        public override long Position { get => _buffer.Position; set => throw new System.NotSupportedException(); }
        public override int Read(byte[] buffer, int offset, int count) => throw new System.NotSupportedException();
        public override long Seek(long offset, SeekOrigin origin) => throw new System.NotSupportedException();
        public override void SetLength(long value) => throw new System.NotSupportedException();
    }
}

/*
 * Stand-in for zlib's ZOutputStream in its inflating form: bytes written to it are zlib data,
 * and the inflated bytes go to the stream it wraps. Hands the work on to System.IO.Compression.
 */
using System.IO;
using System.IO.Compression;

namespace zlib
{
    public class ZOutputStream : Stream
    {
        readonly Stream output;
        readonly MemoryStream buffer = new MemoryStream();
        public ZOutputStream(Stream output) { this.output = output; }
        public override void Write(byte[] data, int offset, int count) => buffer.Write(data, offset, count);
        public override void Flush()
        {
            if (buffer.Length == 0) return;
            buffer.Position = 0;
            using (var z = new ZLibStream(buffer, CompressionMode.Decompress, true)) z.CopyTo(output);
            buffer.SetLength(0);
            output.Flush();
        }
        public override bool CanRead => false;
        public override bool CanSeek => false;
        public override bool CanWrite => true;
        public override long Length => buffer.Length;
        public override long Position { get => buffer.Position; set => throw new System.NotSupportedException(); }
        public override int Read(byte[] b, int o, int c) => throw new System.NotSupportedException();
        public override long Seek(long o, SeekOrigin s) => throw new System.NotSupportedException();
        public override void SetLength(long v) => throw new System.NotSupportedException();
    }
}

/*
 * Holds one packet's type and body bytes, with length copied from the body's size when it is
 * constructed.
 */
using System;

namespace Pomelo.DotNetClient
{
    public class Package
    {
        public PackageType type;
        public Int32 length;
        public Byte[] body;

        public Package(PackageType type, Byte[] body)
        {
            this.type = type;
            this.length = body.Length;
            this.body = body;
        }
    }
}

/*
 * Turns base64 text back into raw bytes, ASCII text, images, icons or a binary-serialized value.
 * Each method decodes its input on its own; only ToObject expects a length prefix, and it reads
 * objects through a nested binder that limits which types may be rebuilt.
 */
using System;
using System.IO;
using System.Text;
using System.Drawing;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

namespace SelbeTro.WebService.Client {
    public class Base64Object {

        public static byte[] ToBytes( string base64str ) {
            return Convert.FromBase64String( base64str );
        }

        public static string ToString( string base64str ) {
            return Encoding.ASCII.GetString( Convert.FromBase64String( base64str ) );
        }

        public static Object ToObject( string base64str ) {
            if ( string.IsNullOrEmpty( base64str ) )
                return null;

            // The input has the form "<length>:<base64>"; with no colon, pos is -1 and Substring
            // throws ArgumentOutOfRangeException.
            int pos = base64str.IndexOf( ':' );
            int len = Convert.ToInt32( base64str.Substring( 0, pos ) );

            byte[] data = Convert.FromBase64String( base64str.Substring( pos + 1 ) );
            // Only the first len decoded bytes are read, so for "5:" followed by eight bytes of
            // base64 the formatter sees five; a len past the decoded length makes this constructor
            // throw.
            MemoryStream buf = new MemoryStream( data, 0, len );

            BinaryFormatter formatter = new BinaryFormatter();
            // Only plain values of the core library (strings, numbers, dates, arrays of them)
            // are read back; any other type in the payload is refused.
            formatter.Binder = new PlainValueBinder();
            return formatter.Deserialize( buf );
        }

        public static Image ToImage( string base64str ) {
            // The stream stays open: the image reads from it for as long as it lives.
            MemoryStream buf = new MemoryStream( Convert.FromBase64String( base64str ) );
            return Image.FromStream( buf );
        }

        public static Icon ToIcon( string base64str ) {
            using ( MemoryStream buf = new MemoryStream( Convert.FromBase64String( base64str ) ) ) {
                return new Icon( buf );
            }
        }

        private class PlainValueBinder : SerializationBinder {
            public override Type BindToType( string assemblyName, string typeName ) {
                // With throwOnError false, an unknown type name yields null, which the check below
                // refuses.
                Type type = Type.GetType( typeName + ", " + assemblyName, false );
                Type value = type;
                // Arrays, including jagged ones such as Int32[][], are unwrapped to their
                // innermost element type before the check.
                while ( value != null && value.IsArray )
                    value = value.GetElementType();
                if ( value == null || value.Assembly != typeof( object ).Assembly
                    || !( value.IsPrimitive || value.IsEnum || value == typeof( string ) || value == typeof( decimal )
                        || value == typeof( DateTime ) || value == typeof( TimeSpan ) || value == typeof( Guid ) ) )
                    throw new SerializationException( "Type not allowed: " + typeName );
                return type;
            }
        }

    }

}

/*
 * Holds a list of DLPMessage and converts it to and from a stream with BinaryFormatter, always
 * working from position 0. Reading goes through a binder that admits only the list, its element
 * type and that element's field types. Any failure while reading leaves an empty list instead of
 * throwing. MMFManager uses this on the view stream of the shared memory-mapped file.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

namespace QuaneLin.DLPClasses
{
    public class DLPMessageList
    {
        public List<DLPMessage> Messages { get; private set; }

        public DLPMessageList()
        {
            Messages = new List<DLPMessage>();
        }

        public DLPMessageList(System.IO.Stream stream)
        {
            try
            {
                var bf = new BinaryFormatter();
                // Every type named in the stream goes through BindToType, so a stream naming any
                // other type fails before an instance is created.
                bf.Binder = new MessageListBinder();
                // The stream may already be positioned elsewhere; the list is always stored from
                // offset 0.
                stream.Seek(0, System.IO.SeekOrigin.Begin);
                object obj;
                try
                {
                    obj = bf.Deserialize(stream);
                }
                catch (Exception)
                {
                    // Any deserialization error, including the binder's SerializationException,
                    // silently yields an empty list; nothing is logged here.
                    obj = new List<DLPMessage>();
                }
                // Some other allowed type, such as a lone string, also gives an empty list.
                Messages = obj as List<DLPMessage> ?? new List<DLPMessage>();
            }
            catch (Exception ex)
            {
                // Reached for errors outside Deserialize, such as a failing Seek; these are logged
                // and the list is left empty.
                Utils.WriteError($"{MethodBase.GetCurrentMethod().DeclaringType.FullName}.{MethodBase.GetCurrentMethod().Name}: Exception: {ex}");
                Messages = new List<DLPMessage>();
            }
        }

        public bool Serialise(System.IO.Stream stream)
        {
            try
            {
                // Writes over the stream from offset 0 without truncating it, so bytes from an
                // older and longer list stay past the new data.
                stream.Seek(0, System.IO.SeekOrigin.Begin);
                var bf = new BinaryFormatter();
                bf.Serialize(stream, Messages);

                return true;
            }
            catch (Exception ex)
            {
                Utils.WriteError($"{MethodBase.GetCurrentMethod().DeclaringType.FullName}.{MethodBase.GetCurrentMethod().Name}: Exception: {ex}");
                return false;
            }
        }

        // Only lets the message list types through when reading the shared memory
        private sealed class MessageListBinder : SerializationBinder
        {
            /// <summary>
            /// The list, its backing array, the message class and the field types of DLPMessage
            /// that are not primitives.
            /// </summary>
            private static readonly Type[] AllowedTypes =
            {
                typeof(List<DLPMessage>), typeof(DLPMessage), typeof(DLPMessage[]),
                typeof(Guid), typeof(DateTime), typeof(string)
            };

            public override Type BindToType(string assemblyName, string typeName)
            {
                // Resolves the assembly-qualified name, and an unresolvable name is treated the
                // same as a type outside the list.
                var type = Type.GetType(typeName + ", " + assemblyName, false);
                if (type == null || Array.IndexOf(AllowedTypes, type) < 0)
                    throw new SerializationException("Unexpected type in message list: " + typeName);
                return type;
            }
        }
    }
}

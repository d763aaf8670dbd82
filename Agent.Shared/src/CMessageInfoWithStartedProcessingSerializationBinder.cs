/*
 * Resolves types for a formatter during deserialization. Any name is looked up as "type, assembly"
 * with Type.GetType. The message-record collection's full name is always mapped to the local
 * collection type, whatever assembly name the stream carries.
 */
using System;
using System.Runtime.Serialization;

namespace Agent.Shared
{
    internal class CMessageInfoWithStartedProcessingSerializationBinder : SerializationBinder
    {
        public override Type BindToType( string assemblyName, string typeName )
        {
            Type typeToDeserialize;

            typeToDeserialize = Type.GetType( string.Format( "{0}, {1}", typeName, assemblyName ) );

            switch ( typeName )
            {
                case "Agent.Shared.CMessageInfoWithStartedProcessingCollection":
                    typeToDeserialize = typeof( CMessageInfoWithStartedProcessingCollection );
                    break;
            }
            return typeToDeserialize;
        }
    }
}

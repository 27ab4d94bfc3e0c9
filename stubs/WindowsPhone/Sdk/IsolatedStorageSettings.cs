// Stand-in for Silverlight for Windows Phone 7.1: System.IO.IsolatedStorage.IsolatedStorageSettings. The app's
// isolated store is the folder IsolatedStore beside the app's output; Save writes ApplicationSettings.xml there.
using System.Runtime.Serialization;
using System.Xml;

namespace System.IO.IsolatedStorage
{
    public sealed class IsolatedStorageSettings
    {
        private static readonly string File = Path.Combine(AppContext.BaseDirectory, "IsolatedStore", "ApplicationSettings.xml");
        private static IsolatedStorageSettings applicationSettings;
        private readonly Dictionary<string, object> values;

        private IsolatedStorageSettings(Dictionary<string, object> values)
        {
            this.values = values;
        }

        /// <summary>
        /// One per process, read from the store at first use.
        /// </summary>
        public static IsolatedStorageSettings ApplicationSettings =>
            applicationSettings ??= new IsolatedStorageSettings(System.IO.File.Exists(File) ? Read() : new Dictionary<string, object>());

        public object this[string key]
        {
            get { return values[key]; }
            set { values[key] = value; }
        }

        public bool Contains(string key) => values.ContainsKey(key);

        public void Add(string key, object value) => values.Add(key, value);

        public void Clear() => values.Clear();

        /// <summary>
        /// Nothing here saves settings on its own; they reach the store only through this call,
        /// which Phone.Close makes after Closing. Silverlight also persists them when the app shuts
        /// down.
        /// </summary>
        public void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(File));
            using var writer = XmlWriter.Create(File, new XmlWriterSettings { Indent = true });
            Serializer().WriteObject(writer, values);
        }

        private static Dictionary<string, object> Read()
        {
            using var reader = XmlReader.Create(File);
            return (Dictionary<string, object>)Serializer().ReadObject(reader);
        }

        private static DataContractSerializer Serializer() =>
            new DataContractSerializer(typeof(Dictionary<string, object>), new DataContractSerializerSettings { DataContractResolver = new TypeNameResolver() });

        /// <summary>
        /// Stores each value's type by its full name and assembly, so the next run can read it back.
        /// </summary>
        private sealed class TypeNameResolver : DataContractResolver
        {
            public override bool TryResolveType(Type type, Type declaredType, DataContractResolver knownTypeResolver,
                out XmlDictionaryString typeName, out XmlDictionaryString typeNamespace)
            {
                if (knownTypeResolver.TryResolveType(type, declaredType, null, out typeName, out typeNamespace))
                {
                    return true;
                }
                var dictionary = new XmlDictionary();
                typeName = dictionary.Add(type.FullName);
                typeNamespace = dictionary.Add(type.Assembly.GetName().Name);
                return true;
            }

            public override Type ResolveName(string typeName, string typeNamespace, Type declaredType, DataContractResolver knownTypeResolver) =>
                knownTypeResolver.ResolveName(typeName, typeNamespace, declaredType, null) ?? Type.GetType(typeName + ", " + typeNamespace);
        }
    }
}

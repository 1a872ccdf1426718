// Stand-in for the outside Registry library that the catalog program calls: hands on to
// Microsoft.Win32.Registry (Mono keeps it in files), with only the members that b4p.cs calls.
using System;
using Microsoft.Win32;

namespace Registry
{
    public class Registry : IDisposable
    {
        RegistryKey root = Microsoft.Win32.Registry.CurrentUser;

        /// <summary>0x80000000 classes root, 0x80000001 current user, 0x80000002 local machine.</summary>
        public void RootKey(uint key)
        {
            switch (key)
            {
                case 0x80000000: root = Microsoft.Win32.Registry.ClassesRoot; break;
                case 0x80000001: root = Microsoft.Win32.Registry.CurrentUser; break;
                case 0x80000002: root = Microsoft.Win32.Registry.LocalMachine; break;
                default: throw new ArgumentException("Unknown root key " + key);
            }
        }

        // The root itself for "", else the sub-key (null when missing); only sub-keys are closed.
        RegistryKey Open(string key, bool writable)
        {
            return key.Length == 0 ? root : root.OpenSubKey(key, writable);
        }

        void Done(RegistryKey key)
        {
            if (key != null && key != root) key.Close();
        }

        public void CreateSubKey(string parent, string name)
        {
            RegistryKey key = Open(parent, true);
            key.CreateSubKey(name).Close();
            Done(key);
        }

        /// <summary>null when the key or value is missing.</summary>
        public object GetValue(string key, string name)
        {
            RegistryKey k = Open(key, false);
            if (k == null) return null;
            object value = k.GetValue(name);
            Done(k);
            return value;
        }

        public string GetString(string key, string name)
        {
            object value = GetValue(key, name);
            return value == null ? "" : value.ToString();
        }

        public int GetInt(string key, string name)
        {
            object value = GetValue(key, name);
            return value == null ? 0 : Convert.ToInt32(value);
        }

        void SetValue(string key, string name, object value, RegistryValueKind kind)
        {
            RegistryKey k = Open(key, true);
            k.SetValue(name, value, kind);
            Done(k);
        }

        public void SetStringValue(string key, string name, string value) { SetValue(key, name, value, RegistryValueKind.String); }
        public void SetDWordValue(string key, string name, int value) { SetValue(key, name, value, RegistryValueKind.DWord); }

        /// <summary>Throws when the key is missing.</summary>
        public void DeleteSubKeyTree(string parent, string name)
        {
            RegistryKey key = Open(parent, true);
            key.DeleteSubKeyTree(name);
            Done(key);
        }

        public void Dispose() { }
    }
}

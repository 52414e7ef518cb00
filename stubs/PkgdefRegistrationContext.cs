// Stand-in for Visual Studio's pkgdef creation, the host that calls RegistrationAttribute.Register
// and Unregister. Its keys record what they are given as pkgdef text; the rest is not supported.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.VisualStudio.Shell;

namespace Stubs
{
    public class PkgdefRegistrationContext : RegistrationAttribute.RegistrationContext
    {
        private readonly Dictionary<string, PkgdefKey> _keys = new Dictionary<string, PkgdefKey>();

        public PkgdefRegistrationContext(Type componentType, string codeBase)
        {
            ComponentType = componentType;
            CodeBase = codeBase;
        }

        public override Type ComponentType { get; }
        public override string CodeBase { get; }

        /// <summary>The registered keys, a [key] line each with its "name"="value" lines.</summary>
        public string Pkgdef
        {
            get { return string.Concat(_keys.Select(k => "[" + k.Key + "]\n" + k.Value.Text)); }
        }

        public override RegistrationAttribute.Key CreateKey(string name)
        {
            if (!_keys.ContainsKey(name))
                _keys[name] = new PkgdefKey();
            return _keys[name];
        }

        public override void RemoveKey(string name)
        {
            _keys.Remove(name);
        }

        public override string ComponentPath => throw new NotSupportedException();
        public override string InprocServerPath => throw new NotSupportedException();
        public override string RootFolder => throw new NotSupportedException();
        public override RegistrationMethod RegistrationMethod => throw new NotSupportedException();
        public override TextWriter Log => throw new NotSupportedException();
        public override void RemoveValue(string keyname, string valuename) => throw new NotSupportedException();
        public override void RemoveKeyIfEmpty(string name) => throw new NotSupportedException();
        public override string EscapePath(string str) => throw new NotSupportedException();

        private class PkgdefKey : RegistrationAttribute.Key
        {
            public string Text = string.Empty;

            public override void SetValue(string valueName, object value)
            {
                // Every value becomes quoted text through string concatenation, so an integer is
                // written as a string, whereas Visual Studio's pkgdef output writes integer values
                // as dword entries.
                Text += (string.IsNullOrEmpty(valueName) ? "@" : "\"" + valueName + "\"") + "=\"" + value + "\"\n";
            }

            public override void Close()
            {
            }

            public override RegistrationAttribute.Key CreateSubkey(string name) => throw new NotSupportedException();
        }
    }
}

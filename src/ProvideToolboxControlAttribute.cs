using System;

namespace Microsoft.VisualStudio.Shell
{
    /// <summary>
    /// Registers the controls of the marked class's assembly for a tab of the Visual Studio
    /// toolbox.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = true)]
    public sealed class ProvideToolboxControlAttribute : RegistrationAttribute
    {
        private readonly string _name;
        private readonly bool _areWpfControls;

        /// <param name="name">The toolbox tab.</param>
        /// <param name="areWpfControls">True for WPF controls, false for Windows Forms.</param>
        public ProvideToolboxControlAttribute(string name, bool areWpfControls)
        {
            _name = name;
            _areWpfControls = areWpfControls;
        }

        public override void Register(RegistrationContext context)
        {
            Key key = context.CreateKey(GetKeyName(context));
            key.SetValue(string.Empty, _name);
            key.SetValue("Codebase", context.CodeBase);
            key.SetValue("WPFControls", _areWpfControls ? "1" : "0");
            key.Close();
        }

        public override void Unregister(RegistrationContext context)
        {
            context.RemoveKey(GetKeyName(context));
        }

        private static string GetKeyName(RegistrationContext context)
        {
            return @"ToolboxControlsInstaller\" + context.ComponentType.Assembly.FullName;
        }
    }
}

using System.Collections.ObjectModel;

namespace CYNOTEC.Controls.FendeLor
{
    /// <summary>
    /// A named group of pins that is set as one port.
    /// </summary>
    public class PinGroup
    {
        public PinGroup(string name)
        {
            Name = name;
        }

        public string Name { get; }
    }

    /// <summary>
    /// The ports of a connector, in the order their groups were first assigned.
    /// </summary>
    public class PinGroupCollection : Collection<PinGroup>
    {
    }
}

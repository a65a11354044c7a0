using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Extensions;

namespace BriviNex.BaseLib.Network
{
    /// <summary>
    /// Contains information gathered about a computer (machine).
    /// </summary>
    [Serializable]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(_ComputerElement))]
    [ComVisible(true)]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [Description("Contains information gathered about a computer (machine).")]
    [CLSCompliant(true)]
    public class ComputerElement : _ComputerElement
    {
        [NotNull]
        private string _machineName;

        /// <summary>
        /// Creates an element for the local computer (an empty machine name).
        /// </summary>
        public ComputerElement()
            : this("")
        {
        }

        /// <summary>
        /// Creates an element for the computer with the given name.
        /// </summary>
        public ComputerElement([NotNull] string machineName)
        {
            MachineName = machineName;
        }

        /// <summary>
        /// Returns the computer element of a host element: the local computer for a local (or no) host,
        /// else the host name in upper case.
        /// </summary>
        [NotNull]
        public static ComputerElement FromHostElement([CanBeNull] HostElement hostElement)
        {
            if ((hostElement == null) || hostElement.IsLocal)
                return new ComputerElement();
            return new ComputerElement(hostElement.HostName.ToUpperInvariant());
        }

        /// <summary>
        /// The name of the computer; empty for the local computer.
        /// </summary>
        [NotNull]
        [DefaultValue("")]
        [Description("The name of the computer.")]
        public string MachineName
        {
            get { return _machineName; }
            set
            {
                TraceContracts.NotNull(value, "value");
                _machineName = value;
            }
        }

        /// <summary>
        /// Determines whether the machine name is empty, i.e. the element stands for the local computer.
        /// </summary>
        [Category("Classification")]
        [DefaultValue(true)]
        [Description("Determines whether the machine name is empty.")]
        public bool IsLocal
        {
            get { return MachineName.IsEmpty(); }
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(this, obj))
                return true;
            return (obj != null) && (obj.GetType() == GetType()) && (((ComputerElement)obj).MachineName == MachineName);
        }

        public override int GetHashCode()
        {
            return MachineName.GetHashCode();
        }

        [NotNull]
        public override string ToString()
        {
            return MachineName;
        }

        string _ComputerElement.DisplayString
        {
            get { return ToString(); }
        }

        string _ComputerElement.MachineName
        {
            get { return MachineName; }
            set { MachineName = value ?? ""; }
        }

        Type _ComputerElement.GetType()
        {
            return GetType();
        }
    }
}

namespace Belrador.Common.Modules.Override
{
    using System;
    using System.Collections.Generic;
    using Belrador.Ftdi;

    /// <summary>
    /// One hardware item that can be overridden, placed in a layout column. It compares by
    /// equality, so duplicates can be detected.
    /// </summary>
    public interface IOverrideItemParameters : IEquatable<IOverrideItemParameters>
    {
        /// <summary>
        /// Which board the item is on.
        /// </summary>
        byte BoardNumber { get; }

        /// <summary>
        /// The device name of the item.
        /// </summary>
        string DeviceName { get; }

        /// <summary>
        /// The name shown to the user.
        /// </summary>
        string DisplayName { get; }

        /// <summary>
        /// Which column the item appears in.
        /// </summary>
        LayoutLocation LayoutLocation { get; }

        /// <summary>
        /// The FTDI channel the item uses.
        /// </summary>
        FtdiChannel Port { get; }

        /// <summary>
        /// Items shown beneath this one when IsParent is true.
        /// </summary>
        List<IOverrideItemParameters> Children { get; }

        /// <summary>
        /// Specifies whether an override item will also act as a container
        /// (possibly containing a ComboValveRangeParameters class in the Children property).
        /// </summary>
        bool IsParent { get; }

        /// <summary>
        /// A byte, so the range is 0 to 255.
        /// </summary>
        byte Index { get; }
    }
}

/*
 * Loads every top navigation bar button image once, in the static constructor, and serves it from
 * read-only dictionaries. One dictionary keys each BitmapImage by the pack URI string it was
 * created from. Two more map each TopNavButtonType to its checked ("on") or unchecked ("off")
 * image by looking entries up in the first, so each image object is shared, not loaded twice. A
 * fourth picks between those two by a bool. Both public lookups return the home-off image for
 * unknown input rather than throwing.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Media.Imaging;
using Belrador.Common.Modules.Navigation.TopNavBar.Enums;

namespace Belrador.Common.Modules.Navigation.TopNavBar.Utils
{
    /// <summary>
    /// Static with no instance state: all data is built once when the class is first used and is
    /// only read afterwards, so every caller gets the same BitmapImage objects.
    /// </summary>
    public static class TopNavButtonImageMap
    {
        #region Member Variables

        /// <summary>
        /// Checked ("on") image for each button type, filled from _TopNavButtonImageByUriString, so
        /// its values are the same objects stored there.
        /// </summary>
        private static readonly IReadOnlyDictionary<TopNavButtonType, BitmapImage> _TopNavButtonCheckedImageByButtonType;
        /// <summary>
        /// Master image store, keyed by the exact pack URI string each BitmapImage was created
        /// from; the per-state maps and GetDefaultImage read from it.
        /// </summary>
        private static readonly IReadOnlyDictionary<string, BitmapImage> _TopNavButtonImageByUriString;
        /// <summary>
        /// Two entries only: true selects the checked map and false the unchecked one, which lets
        /// GetImageByTopNavButtonAndCheckState look up by state without a branch.
        /// </summary>
        private static readonly IReadOnlyDictionary<bool, IReadOnlyDictionary<TopNavButtonType, BitmapImage>> _TopNavButtonImageMapsByIsChecked;
        /// <summary>
        /// Unchecked ("off") image for each button type, sharing its objects with
        /// _TopNavButtonImageByUriString.
        /// </summary>
        private static readonly IReadOnlyDictionary<TopNavButtonType, BitmapImage> _TopNavButtonUncheckedImageByButtonType;

        #endregion Member Variables

        #region Constructors

        static TopNavButtonImageMap()
        {
            // Must come first, because both per-state builders below index into this dictionary
            // and would fail on a null field.
            _TopNavButtonImageByUriString = CreateTopNavButtonImageByUriString();
            _TopNavButtonCheckedImageByButtonType = CreateTopNavButtonCheckedImageByButtonType();
            _TopNavButtonUncheckedImageByButtonType = CreateTopNavButtonUncheckedImageByButtonType();
            // Must come last, because it captures the current values of the two per-state fields,
            // which would still be null if it ran before them.
            _TopNavButtonImageMapsByIsChecked = CreateTopNavButtonImageMapsByIsChecked();
        }

        #endregion Constructors

        #region Indexer Methods

        /// <summary>
        /// Two lookups: isChecked picks the per-state map, then button picks the image. Example:
        /// (Vase, true) gives the vase-on-2X image, and (Vase, false) gives the vase-off-2X image.
        /// </summary>
        public static BitmapImage GetImageByTopNavButtonAndCheckState(TopNavButtonType button, bool isChecked)
        {
            try
            {
                // Indexing with a missing key throws KeyNotFoundException, which the catch below
                // turns into the default image.
                return _TopNavButtonImageMapsByIsChecked[isChecked][button];
            }
            catch
            {
                // Any failure, such as a button type with no entry in the per-state maps (for
                // example an integer cast to TopNavButtonType outside the twelve mapped members),
                // yields the home-off default instead of an exception.
                return GetDefaultImage();
            }
        }

        /// <summary>
        /// Keys use the default string comparer, so only an exact, case-sensitive match of the full
        /// pack URI finds an image. Null, empty, whitespace and unmatched strings all return the
        /// home-off default.
        /// </summary>
        public static BitmapImage GetImageByUriString(string uriString)
        {
            // Tested before ContainsKey, which throws on a null key.
            if(string.IsNullOrWhiteSpace(uriString))
                return GetDefaultImage();
            else if(_TopNavButtonImageByUriString.ContainsKey(uriString))
                return _TopNavButtonImageByUriString[uriString];
            else
                return GetDefaultImage();
        }

        #endregion Indexer Methods

        #region Methods

        /// <summary>
        /// Maps each of the twelve button types to its "on" image. Every key used here must exist
        /// in _TopNavButtonImageByUriString exactly as written, or the indexer throws during type
        /// initialization and the class becomes unusable. The Procedure entry has no -2X suffix,
        /// matching its key in the master dictionary.
        /// </summary>
        private static ReadOnlyDictionary<TopNavButtonType, BitmapImage> CreateTopNavButtonCheckedImageByButtonType()
        {
            return new ReadOnlyDictionary<TopNavButtonType, BitmapImage>(new Dictionary<TopNavButtonType, BitmapImage>()
            {
                { TopNavButtonType.Home, _TopNavButtonImageByUriString["pack://application:,,,/Belrador.Common.Modules;component/Navigation/TopNavBar/Resources/Images/home-on-2X.png"] },
                { TopNavButtonType.View, _TopNavButtonImageByUriString["pack://application:,,,/Belrador.Common.Modules;component/Navigation/TopNavBar/Resources/Images/view-on-2X.png"] },
                { TopNavButtonType.Conditioner, _TopNavButtonImageByUriString["pack://application:,,,/Belrador.Common.Modules;component/Navigation/TopNavBar/Resources/Images/conditioner-on-2X.png"] },
                { TopNavButtonType.Vase, _TopNavButtonImageByUriString["pack://application:,,,/Belrador.Common.Modules;component/Navigation/TopNavBar/Resources/Images/vase-on-2X.png"] },
                { TopNavButtonType.Dilution, _TopNavButtonImageByUriString["pack://application:,,,/Belrador.Common.Modules;component/Navigation/TopNavBar/Resources/Images/dilution-on-2X.png"] },
                { TopNavButtonType.Sequence, _TopNavButtonImageByUriString["pack://application:,,,/Belrador.Common.Modules;component/Navigation/TopNavBar/Resources/Images/sequence-on-2X.png"] },
                { TopNavButtonType.Method, _TopNavButtonImageByUriString["pack://application:,,,/Belrador.Common.Modules;component/Navigation/TopNavBar/Resources/Images/method-on-2X.png"] },
                { TopNavButtonType.Settings, _TopNavButtonImageByUriString["pack://application:,,,/Belrador.Common.Modules;component/Navigation/TopNavBar/Resources/Images/settings-on-2X.png"] },
                { TopNavButtonType.Reports, _TopNavButtonImageByUriString["pack://application:,,,/Belrador.Common.Modules;component/Navigation/TopNavBar/Resources/Images/report-on-2X.png"] },
                { TopNavButtonType.LeakCheck, _TopNavButtonImageByUriString["pack://application:,,,/Belrador.Common.Modules;component/Navigation/TopNavBar/Resources/Images/leak-check-on-2X.png"] },
                { TopNavButtonType.Monitors, _TopNavButtonImageByUriString["pack://application:,,,/Belrador.Common.Modules;component/Navigation/TopNavBar/Resources/Images/monitors-on-2X.png"] },
                { TopNavButtonType.Procedure, _TopNavButtonImageByUriString["pack://application:,,,/Belrador.Common.Modules;component/Navigation/TopNavBar/Resources/Images/procedure-on.png"] },
            });
        }

        /// <summary>
        /// Creates one BitmapImage per pack URI, using the same string as both the key and the Uri
        /// source, so each key names the file its image came from. It holds an "on" and an "off"
        /// entry for each of the twelve button types, 24 in all.
        /// </summary>
        private static ReadOnlyDictionary<string, BitmapImage> CreateTopNavButtonImageByUriString()
        {
            // Each key and its Uri argument are written out separately; if one is edited without
            // the other, a lookup by that string returns an image from a different file.
            return new ReadOnlyDictionary<string, BitmapImage>(new Dictionary<string, BitmapImage>()
            {
                { "pack://application:,,,/Belrador.Common.Modules;component/Navigation/TopNavBar/Resources/Images/home-on-2X.png", new BitmapImage(new Uri("pack://application:,,,/Belrador.Common.Modules;component/Navigation/TopNavBar/Resources/Images/home-on-2X.png")) },
                { "pack://application:,,,/Belrador.Common.Modules;component/Navigation/TopNavBar/Resources/Images/home-off-2X.png", new BitmapImage(new Uri("pack://application:,,,/Belrador.Common.Modules;component/Navigation/TopNavBar/Resources/Images/home-off-2X.png")) },
                { "pack://application:,,,/Belrador.Common.Modules;component/Navigation/TopNavBar/Resources/Images/view-on-2X.png", new BitmapImage(new Uri("pack://application:,,,/Belrador.Common.Modules;component/Navigation/TopNavBar/Resources/Images/view-on-2X.png")) },
                { "pack://application:,,,/Belrador.Common.Modules;component/Navigation/TopNavBar/Resources/Images/view-off-2X.png", new BitmapImage(new Uri("pack://application:,,,/Belrador.Common.Modules;component/Navigation/TopNavBar/Resources/Images/view-off-2X.png")) },
                { "pack://application:,,,/Belrador.Common.Modules;component/Navigation/TopNavBar/Resources/Images/conditioner-on-2X.png", new BitmapImage(new Uri("pack://application:,,,/Belrador.Common.Modules;component/Navigation/TopNavBar/Resources/Images/conditioner-on-2X.png")) },
                { "pack://application:,,,/Belrador.Common.Modules;component/Navigation/TopNavBar/Resources/Images/conditioner-off-2X.png", new BitmapImage(new Uri("pack://application:,,,/Belrador.Common.Modules;component/Navigation/TopNavBar/Resources/Images/conditioner-off-2X.png")) },
                { "pack://application:,,,/Belrador.Common.Modules;component/Navigation/TopNavBar/Resources/Images/vase-on-2X.png", new BitmapImage(new Uri("pack://application:,,,/Belrador.Common.Modules;component/Navigation/TopNavBar/Resources/Images/vase-on-2X.png")) },
                { "pack://application:,,,/Belrador.Common.Modules;component/Navigation/TopNavBar/Resources/Images/vase-off-2X.png", new BitmapImage(new Uri("pack://application:,,,/Belrador.Common.Modules;component/Navigation/TopNavBar/Resources/Images/vase-off-2X.png")) },
                { "pack://application:,,,/Belrador.Common.Modules;component/Navigation/TopNavBar/Resources/Images/dilution-on-2X.png", new BitmapImage(new Uri("pack://application:,,,/Belrador.Common.Modules;component/Navigation/TopNavBar/Resources/Images/dilution-on-2X.png")) },
                { "pack://application:,,,/Belrador.Common.Modules;component/Navigation/TopNavBar/Resources/Images/dilution-off-2X.png", new BitmapImage(new Uri("pack://application:,,,/Belrador.Common.Modules;component/Navigation/TopNavBar/Resources/Images/dilution-off-2X.png")) },
                { "pack://application:,,,/Belrador.Common.Modules;component/Navigation/TopNavBar/Resources/Images/sequence-on-2X.png", new BitmapImage(new Uri("pack://application:,,,/Belrador.Common.Modules;component/Navigation/TopNavBar/Resources/Images/sequence-on-2X.png")) },
                { "pack://application:,,,/Belrador.Common.Modules;component/Navigation/TopNavBar/Resources/Images/sequence-off-2X.png", new BitmapImage(new Uri("pack://application:,,,/Belrador.Common.Modules;component/Navigation/TopNavBar/Resources/Images/sequence-off-2X.png")) },
                { "pack://application:,,,/Belrador.Common.Modules;component/Navigation/TopNavBar/Resources/Images/method-on-2X.png", new BitmapImage(new Uri("pack://application:,,,/Belrador.Common.Modules;component/Navigation/TopNavBar/Resources/Images/method-on-2X.png")) },
                { "pack://application:,,,/Belrador.Common.Modules;component/Navigation/TopNavBar/Resources/Images/method-off-2X.png", new BitmapImage(new Uri("pack://application:,,,/Belrador.Common.Modules;component/Navigation/TopNavBar/Resources/Images/method-off-2X.png")) },
                { "pack://application:,,,/Belrador.Common.Modules;component/Navigation/TopNavBar/Resources/Images/settings-on-2X.png", new BitmapImage(new Uri("pack://application:,,,/Belrador.Common.Modules;component/Navigation/TopNavBar/Resources/Images/settings-on-2X.png")) },
                { "pack://application:,,,/Belrador.Common.Modules;component/Navigation/TopNavBar/Resources/Images/settings-off-2X.png", new BitmapImage(new Uri("pack://application:,,,/Belrador.Common.Modules;component/Navigation/TopNavBar/Resources/Images/settings-off-2X.png")) },
                { "pack://application:,,,/Belrador.Common.Modules;component/Navigation/TopNavBar/Resources/Images/report-on-2X.png", new BitmapImage(new Uri("pack://application:,,,/Belrador.Common.Modules;component/Navigation/TopNavBar/Resources/Images/report-on-2X.png")) },
                { "pack://application:,,,/Belrador.Common.Modules;component/Navigation/TopNavBar/Resources/Images/report-off-2X.png", new BitmapImage(new Uri("pack://application:,,,/Belrador.Common.Modules;component/Navigation/TopNavBar/Resources/Images/report-off-2X.png")) },
                { "pack://application:,,,/Belrador.Common.Modules;component/Navigation/TopNavBar/Resources/Images/leak-check-on-2X.png", new BitmapImage(new Uri("pack://application:,,,/Belrador.Common.Modules;component/Navigation/TopNavBar/Resources/Images/leak-check-on-2X.png")) },
                { "pack://application:,,,/Belrador.Common.Modules;component/Navigation/TopNavBar/Resources/Images/leak-check-off-2X.png", new BitmapImage(new Uri("pack://application:,,,/Belrador.Common.Modules;component/Navigation/TopNavBar/Resources/Images/leak-check-off-2X.png")) },
                { "pack://application:,,,/Belrador.Common.Modules;component/Navigation/TopNavBar/Resources/Images/monitors-on-2X.png", new BitmapImage(new Uri("pack://application:,,,/Belrador.Common.Modules;component/Navigation/TopNavBar/Resources/Images/monitors-on-2X.png")) },
                { "pack://application:,,,/Belrador.Common.Modules;component/Navigation/TopNavBar/Resources/Images/monitors-off-2X.png", new BitmapImage(new Uri("pack://application:,,,/Belrador.Common.Modules;component/Navigation/TopNavBar/Resources/Images/monitors-off-2X.png")) },
                { "pack://application:,,,/Belrador.Common.Modules;component/Navigation/TopNavBar/Resources/Images/procedure-on.png", new BitmapImage(new Uri("pack://application:,,,/Belrador.Common.Modules;component/Navigation/TopNavBar/Resources/Images/procedure-on.png")) },
                { "pack://application:,,,/Belrador.Common.Modules;component/Navigation/TopNavBar/Resources/Images/procedure-off.png", new BitmapImage(new Uri("pack://application:,,,/Belrador.Common.Modules;component/Navigation/TopNavBar/Resources/Images/procedure-off.png")) },
            });
        }

        /// <summary>
        /// Wraps references to the two per-state maps, not copies, so it is correct only if those
        /// fields were assigned before this runs.
        /// </summary>
        private static ReadOnlyDictionary<bool, IReadOnlyDictionary<TopNavButtonType, BitmapImage>> CreateTopNavButtonImageMapsByIsChecked()
        {
            // With bool keys there are exactly two entries, and no other state can be requested.
            return new ReadOnlyDictionary<bool, IReadOnlyDictionary<TopNavButtonType, BitmapImage>>(new Dictionary<bool, IReadOnlyDictionary<TopNavButtonType, BitmapImage>>()
            {
                { true, _TopNavButtonCheckedImageByButtonType },
                { false, _TopNavButtonUncheckedImageByButtonType },
            });
        }

        /// <summary>
        /// Covers the same twelve button types as the checked map, so switching the state of a
        /// mapped button always finds an image.
        /// </summary>
        private static ReadOnlyDictionary<TopNavButtonType, BitmapImage> CreateTopNavButtonUncheckedImageByButtonType()
        {
            return new ReadOnlyDictionary<TopNavButtonType, BitmapImage>(new Dictionary<TopNavButtonType, BitmapImage>()
            {
                { TopNavButtonType.Home, _TopNavButtonImageByUriString["pack://application:,,,/Belrador.Common.Modules;component/Navigation/TopNavBar/Resources/Images/home-off-2X.png"] },
                { TopNavButtonType.View, _TopNavButtonImageByUriString["pack://application:,,,/Belrador.Common.Modules;component/Navigation/TopNavBar/Resources/Images/view-off-2X.png"] },
                { TopNavButtonType.Conditioner, _TopNavButtonImageByUriString["pack://application:,,,/Belrador.Common.Modules;component/Navigation/TopNavBar/Resources/Images/conditioner-off-2X.png"] },
                { TopNavButtonType.Vase, _TopNavButtonImageByUriString["pack://application:,,,/Belrador.Common.Modules;component/Navigation/TopNavBar/Resources/Images/vase-off-2X.png"] },
                { TopNavButtonType.Dilution, _TopNavButtonImageByUriString["pack://application:,,,/Belrador.Common.Modules;component/Navigation/TopNavBar/Resources/Images/dilution-off-2X.png"] },
                { TopNavButtonType.Sequence, _TopNavButtonImageByUriString["pack://application:,,,/Belrador.Common.Modules;component/Navigation/TopNavBar/Resources/Images/sequence-off-2X.png"] },
                { TopNavButtonType.Method, _TopNavButtonImageByUriString["pack://application:,,,/Belrador.Common.Modules;component/Navigation/TopNavBar/Resources/Images/method-off-2X.png"] },
                { TopNavButtonType.Settings, _TopNavButtonImageByUriString["pack://application:,,,/Belrador.Common.Modules;component/Navigation/TopNavBar/Resources/Images/settings-off-2X.png"] },
                { TopNavButtonType.Reports, _TopNavButtonImageByUriString["pack://application:,,,/Belrador.Common.Modules;component/Navigation/TopNavBar/Resources/Images/report-off-2X.png"] },
                { TopNavButtonType.LeakCheck, _TopNavButtonImageByUriString["pack://application:,,,/Belrador.Common.Modules;component/Navigation/TopNavBar/Resources/Images/leak-check-off-2X.png"] },
                { TopNavButtonType.Monitors, _TopNavButtonImageByUriString["pack://application:,,,/Belrador.Common.Modules;component/Navigation/TopNavBar/Resources/Images/monitors-off-2X.png"] },
                { TopNavButtonType.Procedure, _TopNavButtonImageByUriString["pack://application:,,,/Belrador.Common.Modules;component/Navigation/TopNavBar/Resources/Images/procedure-off.png"] },
            });
        }

        /// <summary>
        /// Fallback for every failed lookup in this class: the unchecked Home image, read from the
        /// master dictionary so it is the same object the Home button shows when unchecked.
        /// </summary>
        private static BitmapImage GetDefaultImage()
        {
            // This URI must stay a key of _TopNavButtonImageByUriString, or the indexer throws.
            // Both public lookups call this on their fallback paths, the first one from inside a
            // catch block.
            return _TopNavButtonImageByUriString["pack://application:,,,/Belrador.Common.Modules;component/Navigation/TopNavBar/Resources/Images/home-off-2X.png"];
        }

        #endregion Methods
    }
}

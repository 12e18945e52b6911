/*
 * Holds an optional UTC timestamp for data binding, built on Prism's BindableBase. Stamp, Clear
 * and the XML setter all write it through the private TimestampUTC setter, which notifies bindings
 * of both the timestamp and the derived TimeStampLocal text. XML serialization goes through the
 * TimestampUTCForXML string, written as element TimestampUTC, because the DateTimeOffset? property
 * itself is ignored by the serializer. Equality compares the hash codes of the stored timestamps.
 */
using System;
using System.Xml.Serialization;
using Prism.Mvvm;

namespace Belrador.Common.DTO
{
    /// <summary>
    /// Belrador timestamp UT.
    /// </summary>
    [Serializable]
    public sealed class BelradorTimestampUTC : BindableBase, IEquatable<BelradorTimestampUTC> 
    {
        /// <summary>
        /// Gets the timestamp section for XML serialization.
        /// This used instead of the TimestampUTC property.
        /// </summary>
        /// <value>The timestamp UTC for XM.</value>
        [XmlElement("TimestampUTC")]
        public string TimestampUTCForXML
        {
            get
            {
                // The "o" round-trip format keeps the offset and full precision, so Parse in the
                // setter restores the same value.
                if (TimestampUTC.HasValue)
                    return TimestampUTC.Value.ToString("o");

                return null;
            }
            set
            {
                // Blank or whitespace text, such as an empty element, maps back to no timestamp
                // instead of reaching Parse, which would throw.
                if (string.IsNullOrWhiteSpace(value))
                    TimestampUTC = null;
                else
                    TimestampUTC = DateTimeOffset.Parse(value);
            }
        }

        DateTimeOffset? _TimestampUTC = null;

        /// <summary>
        /// Gets the timestamp local.
        /// </summary>
        /// <value>The timestamp local.</value>
        [XmlIgnore]
        public string TimeStampLocal
        {
            get
            {
                // A null timestamp shows "Never"; otherwise the value is converted to the
                // machine's local zone and shown to the minute.
                return (TimestampUTC?.ToLocalTime().ToString("yyyy-MM-dd HH:mm") ?? "Never");
            }
        }

        /// <summary>
        /// Gets the timestamp for UTC.
        /// </summary>
        /// <value>The timestamp UTC.</value>
        [XmlIgnore]
        public DateTimeOffset? TimestampUTC
        {
            get { return _TimestampUTC; }
            private set
            {
                // SetProperty returns true only when the value actually changed, so the dependent
                // local text is re-announced only then.
                if (SetProperty(ref _TimestampUTC, value))
                    RaisePropertyChanged(nameof(TimeStampLocal));
            }
        }
        public void Stamp()
        {
            TimestampUTC = DateTimeOffset.UtcNow;
        }

        /// <summary>
        /// Clear the timestamp.
        /// </summary>
        public void Clear()
        {
            TimestampUTC = null;
        }

        public bool Equals(BelradorTimestampUTC other)
        {
            if (other == null)
                return false;

            if (object.ReferenceEquals(this, other))
                return true;

            // A Nullable without a value hashes to zero, so two cleared timestamps compare equal.
            return this.GetHashCode() == other.GetHashCode();
        }

        public static bool operator !=(BelradorTimestampUTC item1, BelradorTimestampUTC item2)
        {
            return !(item1 == item2);
        }

        public static bool operator ==(BelradorTimestampUTC item1, BelradorTimestampUTC item2)
        {
            // The casts to object keep these null checks from calling this operator again.
            if (((object)item1) == null)
                return ((object)item2 == null);

            return item1.Equals(item2);
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;

            if (object.ReferenceEquals(this, obj))
                return true;

            var item = obj as BelradorTimestampUTC;

            if (item != null)
                return Equals(item);

            return false;
        }

        public override int GetHashCode() => TimestampUTC.GetHashCode();
    }
}

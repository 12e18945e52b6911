/*
 * Holds a short sequence of DAC bytes in a fixed-capacity concurrent queue, and reads or writes
 * that sequence as a file in the calibration folder. DACSerializer builds the file path from a
 * name. It checks that the folder and the file exist before loading. On both save and load it
 * hands the serialization helper a copy made by the DACValues copy constructor, so the caller's
 * instance and the serialized one each get their own queue.
 */
using Belrador.Common.Collections;
using Belrador.MVVM.Utils.Serialization;
using Brivabex.Infrastructure.Constants;
using Brivabex.Infrastructure.Directories;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace Brivabex.Infrastructure.Collections
{
    public class DACValues : IEnumerable<byte>
    {
        #region Data

        /// <summary>
        /// Capacity given to every queue this type creates, and also the number of zeros
        /// SetDefaults enqueues.
        /// </summary>
        private const int DEFAULT_SIZE = 5;

        private FixedConcurrentQueue<byte> _Collection;

        #endregion Data

        #region Constructors

        public DACValues()
        {
            _Collection = new FixedConcurrentQueue<byte>(DEFAULT_SIZE);
        }

        /// <summary>
        /// Copies another instance into a new queue with DEFAULT_SIZE capacity; an empty source
        /// gets a fresh empty queue instead. A null source throws on the Count read.
        /// </summary>
        public DACValues(DACValues collection)
        {
            if (collection.Count == 0)
                _Collection = new FixedConcurrentQueue<byte>(DEFAULT_SIZE);
            else
                _Collection = new FixedConcurrentQueue<byte>
                    (collection._Collection, DEFAULT_SIZE);
        }

        #endregion Constructors

        #region Public Interface

        public int Count { get => _Collection.Count; }

        public void Add(byte value)
        {
            _Collection.Enqueue(value);
        }

        #endregion Public Interface

        #region IEnumerable

        public IEnumerator<byte> GetEnumerator()
        {
            return _Collection.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return _Collection.GetEnumerator();
        }

        #endregion IEnumerable

        #region Private Interface

        /// <summary>
        /// Enqueues DEFAULT_SIZE zeros, so a new instance ends up holding five entries that are all
        /// 0.
        /// </summary>
        public void SetDefaults()
        {
            for (int i = 0; i < DEFAULT_SIZE; i++)
            {
                this.Add(0);
            }
        }

        #endregion Private Interface
    }

    internal class DACSerializer
    {
        public DACSerializer(string name)
        {
            if (string.IsNullOrEmpty(name))
                throw new ArgumentException("name cannot be null or empty.");

            Directory = Paths.Current.Calibration;
            FileName = string.Format("{0}.{1}", name, AppConstants.DAC_EXTENSION);
            // Directory and FileName are joined with no separator, so the calibration path must
            // already end in one. Example: the name "Pump" gives FileName "Pump.7200.Dac", and
            // FilePath is the calibration path followed directly by that file name.
            FilePath = string.Format("{0}{1}", Directory, FileName);
        }

        #region Public Interface

        public string Directory { get; private set; }

        public bool Exists
        {
            get
            {
                if (!System.IO.Directory.Exists(Directory)) return false;
                return File.Exists(FilePath);
            }
        }

        public string FileName { get; private set; }

        public string FilePath { get; private set; }

        public DACValues Deserialize()
        {
            if (!System.IO.Directory.Exists(Directory))
                throw new DirectoryNotFoundException("Directory Not Found: " + Directory);
            if (!File.Exists(FilePath))
                throw new FileNotFoundException("File Not Found: " + FilePath);
            // Passes the loaded model through the copy constructor, which rebuilds its queue with
            // DEFAULT_SIZE capacity; a missing folder or file has already thrown before this read.
            return new DACValues(
                   new BelradorFileSerializationHelper().Deserialize<DACValues>
                        (FilePath).DeserializedModel);
        }

        public void Serialize(DACValues values)
        {
            new BelradorFileSerializationHelper().Serialize<DACValues>
                (FilePath, new DACValues(values));
        }

        #endregion Public Interface
    }
}

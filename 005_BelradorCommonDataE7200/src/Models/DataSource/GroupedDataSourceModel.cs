/*
 * Reads sample header rows from the database and returns them as an observable list of per-day
 * groups, each holding one item per sample with its id, name and chosen time. Both public methods
 * pass a selection, start time or inject time, to a shared private dispatcher. The dispatcher
 * checks CanOpen from the base class, opens one context on the connection string and calls the
 * matching query method. That method filters on the chosen time not being null, sorts by it in the
 * date direction, loads the rows and groups them by that time's short-date text. Each group then
 * becomes a SampleCollection whose items are sorted in the time direction.
 */
using Belrador.Common.Data.E7200.Enums;
using Belrador.Common.Data.Reporting;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;

namespace Belrador.Common.Data.E7200.Models.DataSource
{
    public class GroupedDataSourceModel : DataSourceModelBase
    {
        #region Public Constructors

        public GroupedDataSourceModel(string connectionStringName) : base(connectionStringName)
        {
        }

        #endregion Public Constructors

        #region Public Methods

        /// <summary>
        /// Gets a All samples in a collection grouped by start date and then ordered by starttime
        /// </summary>
        /// <param name="dateOrder">ListSortDirection for the date ordering</param>
        /// <param name="timeOrder">ListSortDirection for the time ordering</param>
        /// <returns>ObservableCollection</returns>
        public System.Collections.ObjectModel.ObservableCollection<SampleCollection> GetSamplesByGroupedByStartTime(ListSortDirection dateOrder = ListSortDirection.Descending,
                            ListSortDirection timeOrder = ListSortDirection.Descending)
        {
            // Start time is used both for grouping the days and for ordering the samples inside
            // each day.
            return TryGettingSamplesByGroupedBySelection(SelectionTypes.StartTime, dateOrder, timeOrder);
        }

        /// <summary>
        /// Gets all samples in a collection grouped by inject date and then ordered by inject time
        /// </summary>
        /// <param name="dateOrder">ListSortDirection for the date ordering</param>
        /// <param name="timeOrder">ListSortDirection for the time ordering</param>
        /// <returns>ObservableCollection</returns>
        public System.Collections.ObjectModel.ObservableCollection<SampleCollection> GetSamplesByGroupedByInjection(ListSortDirection dateOrder = ListSortDirection.Descending,
                            ListSortDirection timeOrder = ListSortDirection.Descending)
        {
            // Inject time is used both for grouping the days and for ordering the samples inside
            // each day.
            return TryGettingSamplesByGroupedBySelection(SelectionTypes.InjectTime, dateOrder, timeOrder);
        }

        #endregion Public Methods

        #region Private Methods

        /// <summary>
        /// Turns one day group into a SampleCollection; the group's own order comes from the date
        /// sort and is replaced here by the time-order sort.
        /// </summary>
        private SampleCollection GenerateSampleCollection(IGrouping<string, Header> group, SelectionTypes selection, ListSortDirection timeOrder = ListSortDirection.Descending)
        {
            SampleCollection sampleCollection = new SampleCollection();
            // The key is already short-date text, and a format specifier has no effect on a string
            // argument, so Date ends up equal to the key.
            sampleCollection.Date = string.Format("{0:d}", group.Key.ToString());
            List<Header> orderSamples = new List<Header>();
            if (selection == SelectionTypes.InjectTime)
            {
                // The query has already dropped rows with no inject time, so GetValueOrDefault
                // does not put any default values into this sort.
                if (timeOrder == ListSortDirection.Ascending)
                    orderSamples = group.OrderBy(q => q.InjectTime.GetValueOrDefault()).ToList();
                else
                    orderSamples = group.OrderByDescending(q => q.InjectTime.GetValueOrDefault()).ToList();
            }
            else
            {
                if (timeOrder == ListSortDirection.Ascending)
                    orderSamples = group.OrderBy(q => q.StartTime).ToList();
                else
                    orderSamples = group.OrderByDescending(q => q.StartTime).ToList();
            }

            // Items are added in the sorted order, so the list inside a day follows timeOrder
            // whatever dateOrder was.
            foreach (var item in orderSamples)
            {
                sampleCollection.Samples.Add(GenerateSampleItemModel(item, selection));
            }

            return sampleCollection;
        }

        private SampleItemModel GenerateSampleItemModel(Header sample, SelectionTypes selection)
        {
            SampleItemModel sampleItemModel = new SampleItemModel();
            sampleItemModel.HeaderId = sample.HeaderId;

            // None and All fall back to start time, matching the dispatcher, which sends All to
            // the start-time query.
            switch (selection)
            {
                case SelectionTypes.None:
                case SelectionTypes.All:
                case SelectionTypes.StartTime:
                    sampleItemModel.QueriedTime = sample.StartTime;
                    break;

                case SelectionTypes.InjectTime:
                    // A sample with no inject time leaves QueriedTime at its default value.
                    if (sample.InjectTime.HasValue)
                    {
                        sampleItemModel.QueriedTime = sample.InjectTime.Value;
                    }

                    break;
            }
            sampleItemModel.Name = sample.SampleName;



            return sampleItemModel;
        }

        private System.Collections.ObjectModel.ObservableCollection<SampleCollection> GettingSamplesByGroupedByStartTime(BrivabexSQL2015Entities db,
            ListSortDirection dateOrder = ListSortDirection.Descending,
                            ListSortDirection timeOrder = ListSortDirection.Descending)
        {
            ObservableCollection<SampleCollection> sampleGroups = new ObservableCollection<SampleCollection>();
            SelectionTypes selection = SelectionTypes.StartTime;

            IEnumerable<IGrouping<string, Header>> query = null;

            if (dateOrder == ListSortDirection.Ascending)
            {
                // ToList loads the filtered, sorted rows before GroupBy, so the string.Format key
                // runs in memory; GroupBy keeps groups in order of first appearance, so days
                // follow the date sort.
                query = db.Headers.Where(qry => qry.StartTime != null).OrderBy(qry => qry.StartTime).ToList().GroupBy(i => string.Format("{0:d}", i.StartTime));
            }
            else
            {
                query = db.Headers.Where(qry => qry.StartTime != null).OrderByDescending(qry => qry.StartTime).ToList().GroupBy(i => string.Format("{0:d}", i.StartTime));
            }

            // An empty query yields an empty collection rather than null.
            if (query.Count() > 0)
            {
                foreach (var item in query)
                {
                    sampleGroups.Add(GenerateSampleCollection(item, selection, timeOrder));
                }
            }

            return sampleGroups;
        }

        private System.Collections.ObjectModel.ObservableCollection<SampleCollection> GettingSamplesByGroupedByInjectTime(BrivabexSQL2015Entities db,
                   ListSortDirection dateOrder = ListSortDirection.Descending,
                                   ListSortDirection timeOrder = ListSortDirection.Descending)
        {
            ObservableCollection<SampleCollection> sampleGroups = new ObservableCollection<SampleCollection>();
            SelectionTypes selection = SelectionTypes.InjectTime;

            IEnumerable<IGrouping<string, Header>> query = null;


            if (dateOrder == ListSortDirection.Ascending)
            {
                // Same shape as the start-time query; rows without an inject time are filtered out
                // here, before loading.
                query = db.Headers.Where(qry => qry.InjectTime != null).OrderBy(qry => qry.InjectTime).ToList().GroupBy(i => string.Format("{0:d}", i.InjectTime));
            }
            else
            {
                query = db.Headers.Where(qry => qry.InjectTime != null).OrderByDescending(qry => qry.InjectTime).ToList().GroupBy(i => string.Format("{0:d}", i.InjectTime));
            }

            if (query != null && query.Count() > 0)
            {
                foreach (var item in query)
                {
                        sampleGroups.Add(GenerateSampleCollection(item, selection, timeOrder));
                }
            }

            return sampleGroups;
        }

        /// <summary>
        /// Performs the actual getting of samples from the database.
        /// </summary>
        private ObservableCollection<SampleCollection> TryGettingSamplesByGroupedBySelection(SelectionTypes selection, ListSortDirection dateOrder = ListSortDirection.Descending,
                                                ListSortDirection timeOrder = ListSortDirection.Descending)
        {
            // Starts empty, so a database that cannot be opened or a None selection returns an
            // empty collection.
            var sampleGroups = new ObservableCollection<SampleCollection>();
            try
            {
                // CanOpen first checks that the database exists, then opens and closes a
                // connection; false skips the query.
                if (CanOpen())
                {
                    // All rows are loaded with ToList and copied into new models before the
                    // context is disposed at the end of this block.
                    using (var db = new BrivabexSQL2015Entities (ConnectionString))
                    {
                        switch (selection)
                        {
                            case SelectionTypes.None:

                                break;


                            case SelectionTypes.InjectTime:

                                sampleGroups = GettingSamplesByGroupedByInjectTime(db, dateOrder, timeOrder);
                                break;


                            case SelectionTypes.All:
                            case SelectionTypes.StartTime:

                                sampleGroups = GettingSamplesByGroupedByStartTime(db, dateOrder, timeOrder);
                                break;
                        }
                    }
                }

                return sampleGroups;
            }
            catch (Exception ex)
            {
                // Any failure from CanOpen or the queries reaches the caller as an exception, not
                // as an empty result.
                throw ex;
            }
        }

        #endregion Private Methods
    }
}

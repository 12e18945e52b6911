/*
 * Reads rows tied to a header id from an Entity Framework database context and hands them back as
 * single entities, lists or read-only dictionaries. Each public getter runs in three layers: the
 * public method forwards to a private Try method, which calls CanOpen and catches any exception,
 * and that calls a private Getting method that does the query. Every Getting method builds its own
 * context from ConnectionString and disposes it before returning, so no context or connection
 * outlives a call. None of the getters returns null or throws: when CanOpen is false, the query
 * fails or no row matches, each one returns a new empty object or an empty collection.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Data.Entity;
using System.Data.Entity.Core.Objects;
using System.Diagnostics;
using System.Linq;
using System.Linq.Expressions;

using Belrador.Common.Data.E7200.Enums;

namespace Belrador.Common.Data.E7200.Models.DataSource
{

    /// <summary>
    /// Holds no state beyond what the base class keeps, so calls share nothing but the connection
    /// string and may run in any order.
    /// </summary>
    internal class QAQCDataSource : DataSourceModelBase
    {
        #region CONSTRUCTOR
        /// <summary>
        /// The connection string goes to the base class, and every Getting method below reads it
        /// back through ConnectionString to build a new context.
        /// </summary>
        public QAQCDataSource(string connectionString)
            : base(connectionString)
        {

        }
        #endregion

        #region Header
        /// <summary>
        /// Returns the header row whose HeaderId matches, or a default-constructed Header when none
        /// is found or the read fails.
        /// </summary>
        public Header GetHeader(long headerId)
        {
            Header result = TryGetHeader(headerId);

            return result;
        }

        /// <summary>
        /// Shows the wrapper used by every Try method in this class: query only when CanOpen allows
        /// it, and turn any exception into an empty result.
        /// </summary>
        private Header TryGetHeader(long headerId)
        {
            try
            {
                // When CanOpen returns false no query runs and control falls through to the
                // default return below.
                if (CanOpen())
                {
                    return GettingHeader(headerId);
                }
            }
            catch (Exception ex)
            {
                // Debug.WriteLine is compiled only into debug builds, so in release builds the
                // exception is swallowed with no trace, and the caller just sees the empty result.
                Debug.WriteLine(ex.Message);
                Debug.WriteLine(ex.StackTrace);
            }

            // A caller cannot tell apart a missing row, a closed source and a failed query,
            // because all three return this same fresh, empty object.
            return new Header();
        }

        private Header GettingHeader(long headerId)
        {
            // The using block disposes the context on return, so the entity handed back is no
            // longer tracked by any context.
            using (BrivabexSQL2015Entities e7200 = new BrivabexSQL2015Entities(ConnectionString))
            {
                // headerId is captured by the lambda, so Entity Framework sends it to the server
                // as a query parameter rather than as literal text.
                IQueryable<Header> query = e7200.Headers.Where(x => x.HeaderId == headerId);
                // Count and First each send a separate query to the server. The Count check keeps
                // First from throwing on an empty result.
                if (query.Count() > 0)
                {
                    // The query has no OrderBy, so if several rows share this HeaderId, the
                    // database decides which one comes back.
                    Header header = query.First();
                    return header;
                }
            }
            return new Header();
        }
        #endregion

        #region ZoneTemperature
        /// <summary>
        /// Returns every ZoneTemperature row for the header, in whatever order the database gives
        /// them.
        /// </summary>
        public List<ZoneTemperature> GetZoneTemperature(long headerId)
        {
            List<ZoneTemperature> result = TryGetZoneTemperature(headerId);

            return result;
        }

        private List<ZoneTemperature> TryGetZoneTemperature(long headerId)
        {
            try
            {
                if (CanOpen())
                {
                    return GettingZoneTemperature(headerId);
                }
            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex.Message);
                Debug.WriteLine(ex.StackTrace);
            }

            // Callers get an empty list rather than null on failure, so they can loop over the
            // result without a null check.
            return new List<ZoneTemperature>();
        }

        private List<ZoneTemperature> GettingZoneTemperature(long headerId)
        {
            using (BrivabexSQL2015Entities e7200 = new BrivabexSQL2015Entities(ConnectionString))
            {
                IQueryable<ZoneTemperature> query = e7200.ZoneTemperatures.Where(x => x.HeaderId == headerId);
                // When the count is zero, the code skips ToList and returns the empty list below.
                // That is the same result ToList would give on no rows, at the cost of one extra
                // query when rows do exist.
                if (query.Count() > 0)
                {
                    List<ZoneTemperature> zones = query.ToList();
                    return zones;
                }
            }
            return new List<ZoneTemperature>();
        }
        #endregion
        #region ZoneTemperature
        /// <summary>
        /// Same rows as GetZoneTemperature(headerId), but keyed by Step so a caller can look up one
        /// step without scanning the list.
        /// </summary>
        public ReadOnlyDictionary<string, ZoneTemperature> GetZoneTemperatureDictionary(long headerId)
        {
            ReadOnlyDictionary<string, ZoneTemperature> result = TryGetZoneTemperatureDictionary(headerId);

            return result;
        }

        private ReadOnlyDictionary<string, ZoneTemperature> TryGetZoneTemperatureDictionary(long headerId)
        {
            try
            {
                if (CanOpen())
                {
                    return GettingZoneTemperatureDictionary(headerId);
                }
            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex.Message);
                Debug.WriteLine(ex.StackTrace);
            }

            return new ReadOnlyDictionary<string, ZoneTemperature>(new Dictionary<string, ZoneTemperature>());
        }

        /// <summary>
        /// Enumerates the query while the context is still open, copying each row into a plain
        /// dictionary before wrapping it.
        /// </summary>
        private ReadOnlyDictionary<string, ZoneTemperature> GettingZoneTemperatureDictionary(long headerId)
        {
            using (BrivabexSQL2015Entities e7200 = new BrivabexSQL2015Entities(ConnectionString))
            {
                IQueryable<ZoneTemperature> query = e7200.ZoneTemperatures.Where(x => x.HeaderId == headerId);
                if (query.Count() > 0)
                {
                    Dictionary<string, ZoneTemperature> zoneTemperatures = new Dictionary<string, ZoneTemperature>();
                    foreach (ZoneTemperature zoneTemperature in query)
                    {
                        // Add throws on a duplicate or null Step. For example, two rows with Step
                        // "A" under header 5 raise ArgumentException here, and
                        // TryGetZoneTemperatureDictionary then returns an empty dictionary for the
                        // whole header.
                        zoneTemperatures.Add(zoneTemperature.Step, zoneTemperature);
                    }
                    // ReadOnlyDictionary wraps the dictionary without copying it. Only this method
                    // holds the inner dictionary, so the caller cannot change the result.
                    ReadOnlyDictionary<string, ZoneTemperature> result = new ReadOnlyDictionary<string, ZoneTemperature>(zoneTemperatures);
                    return result;
                }
            }
            return new ReadOnlyDictionary<string, ZoneTemperature>(new Dictionary<string, ZoneTemperature>());
        }
        #endregion

        #region Flow
        /// <summary>
        /// Returns the single flow for one header and flow type, or a new Flow when none matches.
        /// </summary>
        public Flow GetFlow(long headerId, FlowTypes flowtype)
        {
            Flow result = TryGetFlow(headerId, flowtype);

            return result;
        }

        private Flow TryGetFlow(long headerId, FlowTypes flowtype)
        {
            try
            {
                if (CanOpen())
                {
                    return GettingFlow(headerId, flowtype);
                }
            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex.Message);
                Debug.WriteLine(ex.StackTrace);
            }

            return new Flow();
        }

        private Flow GettingFlow(long headerId, FlowTypes flowtype)
        {
            using (BrivabexSQL2015Entities e7200 = new BrivabexSQL2015Entities(ConnectionString))
            {
                // The enum is cast to long to compare with FlowTypeId, so the enum's numeric
                // values must match the ids stored in the flow rows.
                IQueryable<Flow> query = e7200.Flows.Where(x => x.HeaderId == headerId && x.FlowTypeId == (long)flowtype);
                if (query.Count() > 0)
                {
                    // If more than one flow matches this header and type, the first row the
                    // database returns is used.
                    Flow flow = query.First();
                    return flow;
            }
            }
            return new Flow();
        }
        #endregion

        #region ZoneTemperature
        /// <summary>
        /// Overload of GetZoneTemperature that narrows the lookup to one step and returns a single
        /// row instead of a list.
        /// </summary>
        public ZoneTemperature GetZoneTemperature(long headerId, string step)
        {
            ZoneTemperature result = TryGetZoneTemperature(headerId, step);

            return result;
        }

        private ZoneTemperature TryGetZoneTemperature(long headerId, string step)
        {
            try
            {
                if (CanOpen())
                {
                    return GettingZoneTemperature(headerId, step);
                }
            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex.Message);
                Debug.WriteLine(ex.StackTrace);
            }

            return new ZoneTemperature();
        }

        private ZoneTemperature GettingZoneTemperature(long headerId, string step)
        {
            using (BrivabexSQL2015Entities e7200 = new BrivabexSQL2015Entities(ConnectionString))
            {
                // Step is compared with == inside the expression, so the comparison runs in SQL
                // and follows the database's collation, not .NET string rules.
                IQueryable<ZoneTemperature> query = e7200.ZoneTemperatures.Where(x => x.HeaderId == headerId && x.Step == step);
                if (query.Count() > 0)
                {
                    ZoneTemperature zone = query.First();
                    return zone;
                }
            }
            return new ZoneTemperature();
        }
        #endregion

        #region Jetting
        /// <summary>
        /// Returns one ASRotary row for a header and step, or a default-constructed ASRotary.
        /// </summary>
        public ASRotary GetASRotary(long headerId, string step)
        {
            ASRotary result = TryGetASRotary(headerId, step);

            return result;
        }

        private ASRotary TryGetASRotary(long headerId, string step)
        {
            try
            {
                if (CanOpen())
                {
                    return GettingASRotary(headerId, step);
                }
            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex.Message);
                Debug.WriteLine(ex.StackTrace);
            }

            return new ASRotary();
        }

        private ASRotary GettingASRotary(long headerId, string step)
        {
            using (BrivabexSQL2015Entities e7200 = new BrivabexSQL2015Entities(ConnectionString))
            {
                // Both filters go into one Where, so a single server query checks header and step
                // together.
                IQueryable<ASRotary> query = e7200.ASRotaries.Where(x => x.HeaderId == headerId && x.Step == step);
                if (query.Count() > 0)
                {
                    ASRotary aSRotary = query.First();
                    return aSRotary;
                }
            }
            return new ASRotary();
        }


        /// <summary>
        /// List overload: every ASRotary row for the header, with no filtering by step.
        /// </summary>
        public List<ASRotary> GetASRotary(long headerId)
        {
            List<ASRotary> result = TryGetASRotary(headerId);

            return result;
        }

        private List<ASRotary> TryGetASRotary(long headerId)
        {
            try
            {
                if (CanOpen())
                {
                    return GettingASRotary(headerId);
                }
            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex.Message);
                Debug.WriteLine(ex.StackTrace);
            }

            return new List<ASRotary>();
        }

        private List<ASRotary> GettingASRotary(long headerId)
        {
            using (BrivabexSQL2015Entities e7200 = new BrivabexSQL2015Entities(ConnectionString))
            {
                IQueryable<ASRotary> query = e7200.ASRotaries.Where(x => x.HeaderId == headerId);
                if (query.Count() > 0)
                {
                    List<ASRotary> aSRotaries = query.ToList();
                    return aSRotaries;
                }
            }
            return new List<ASRotary>();
        }
        #endregion Jetting


        #region AS7650
        /// <summary>
        /// Same pattern as GetASRotary, but for the AS7650 set: one row for a header and step.
        /// </summary>
        public AS7650 GetAS7650(long headerId, string step)
        {
            AS7650 result = TryGetAS7650(headerId, step);

            return result;
        }

        private AS7650 TryGetAS7650(long headerId, string step)
        {
            try
            {
                if (CanOpen())
                {
                    return GettingAS7650(headerId, step);
                }
            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex.Message);
                Debug.WriteLine(ex.StackTrace);
            }

            return new AS7650();
        }

        private AS7650 GettingAS7650(long headerId, string step)
        {
            using (BrivabexSQL2015Entities e7200 = new BrivabexSQL2015Entities(ConnectionString))
            {
                // The context exposes this set under the same name as the entity type, AS7650.
                IQueryable<AS7650> query = e7200.AS7650.Where(x => x.HeaderId == headerId && x.Step == step);
                if (query.Count() > 0)
                {
                    AS7650 aS7650 = query.First();
                    return aS7650;
                }
            }
            return new AS7650();
        }


        /// <summary>
        /// Returns all AS7650 rows for the header, or an empty list on no rows or failure.
        /// </summary>
        public List<AS7650> GetAS7650(long headerId)
        {
            List<AS7650> result = TryGetAS7650(headerId);

            return result;
        }

        private List<AS7650> TryGetAS7650(long headerId)
        {
            try
            {
                if (CanOpen())
                {
                    return GettingAS7650(headerId);
                }
            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex.Message);
                Debug.WriteLine(ex.StackTrace);
            }

            return new List<AS7650>();
        }

        private List<AS7650> GettingAS7650(long headerId)
        {
            using (BrivabexSQL2015Entities e7200 = new BrivabexSQL2015Entities(ConnectionString))
            {
                IQueryable<AS7650> query = e7200.AS7650.Where(x => x.HeaderId == headerId);
                if (query.Count() > 0)
                {
                    List<AS7650> aS7650s = query.ToList();
                    return aS7650s;
                }
            }
            return new List<AS7650>();
        }
        #endregion AS7650




        #region Event
        /// <summary>
        /// Returns one Event for a header and step. With no ordering, several events on the same
        /// step come back as one, chosen by the database.
        /// </summary>
        public Event GetEvent(long headerId, string step)
        {
            Event result = TryGetEvent(headerId, step);

            return result;
        }

        private Event TryGetEvent(long headerId, string step)
        {
            try
            {
                if (CanOpen())
                {
                    return GettingEvent(headerId, step);
                }
            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex.Message);
                Debug.WriteLine(ex.StackTrace);
            }

            return new Event();
        }

        private Event GettingEvent(long headerId, string step)
        {
            using (BrivabexSQL2015Entities e7200 = new BrivabexSQL2015Entities(ConnectionString))
            {
                IQueryable<Event> query = e7200.Events.Where(x => x.HeaderId == headerId && x.Step == step);
                if (query.Count() > 0)
                {
                    Event evt = query.First();
                    return evt;
                }
            }
            return new Event();
        }


        /// <summary>
        /// Returns every Event row for the header, across all steps.
        /// </summary>
        public List<Event> GetEvent(long headerId)
        {
            List<Event> result = TryGetEvent(headerId);

            return result;
        }

        private List<Event> TryGetEvent(long headerId)
        {
            try
            {
                if (CanOpen())
                {
                    return GettingEvent(headerId);
                }
            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex.Message);
                Debug.WriteLine(ex.StackTrace);
            }

            return new List<Event>();
        }

        private List<Event> GettingEvent(long headerId)
        {
            using (BrivabexSQL2015Entities e7200 = new BrivabexSQL2015Entities(ConnectionString))
            {
                // Same filter as the step overload minus the Step condition, so this list is a
                // superset of what GetEvent(headerId, step) can return.
                IQueryable<Event> query = e7200.Events.Where(x => x.HeaderId == headerId);
                if (query.Count() > 0)
                {
                    List<Event> events = query.ToList();
                    return events;
                }
            }
            return new List<Event>();
        }
        #endregion Event


        #region Method
        /// <summary>
        /// Returns the raw Method rows for a header. GetMethodDictionary gives the same data keyed
        /// by parameter.
        /// </summary>
        public List<Method> GetMethod(long headerId)
        {
            List<Method> result = TryGetMethod(headerId);

            return result;
        }

        private List<Method> TryGetMethod(long headerId)
        {
            try
            {
                if (CanOpen())
                {
                    return GettingMethod(headerId);
                }
            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex.Message);
                Debug.WriteLine(ex.StackTrace);
            }

            return new List<Method>();
        }

        private List<Method> GettingMethod(long headerId)
        {
            using (BrivabexSQL2015Entities e7200 = new BrivabexSQL2015Entities(ConnectionString))
            {
                IQueryable<Method> query = e7200.Methods.Where(x => x.HeaderId == headerId);
                if (query.Count() > 0)
                {
                    List<Method> methods = query.ToList();
                    return methods;
                }
            }
            return new List<Method>();
        }
        #endregion Method
        #region Method
        /// <summary>
        /// Maps each Method row for the header from its MethodParameter's Value to the Method's own
        /// Value.
        /// </summary>
        public ReadOnlyDictionary<string, string> GetMethodDictionary(long headerId)
        {
            ReadOnlyDictionary<string, string> result = TryGetMethodDictionary(headerId);

            return result;
        }

        private ReadOnlyDictionary<string, string> TryGetMethodDictionary(long headerId)
        {
            try
            {
                if (CanOpen())
                {
                    return GettingMethodDictionary(headerId);
                }
            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex.Message);
                Debug.WriteLine(ex.StackTrace);
            }

            return new ReadOnlyDictionary<string, string>(new Dictionary<string, string>());
        }

        private ReadOnlyDictionary<string, string> GettingMethodDictionary(long headerId)
        {
            using (BrivabexSQL2015Entities e7200 = new BrivabexSQL2015Entities(ConnectionString))
            {
                IQueryable<Method> query = e7200.Methods.Where(x => x.HeaderId == headerId);
                if (query.Count() > 0)
                {
                    Dictionary<string, string> methods = new Dictionary<string, string>();
                    // The MethodParameter navigation is read inside the using block, while the
                    // context that loaded the Method rows is still alive.
                    foreach (Method method in query)
                        methods.Add(method.MethodParameter.Value, method.Value);
                    ReadOnlyDictionary<string, string> result = new ReadOnlyDictionary<string, string>(methods);

                    return result;
                }
            }
            return new ReadOnlyDictionary<string, string>(new Dictionary<string, string>());
        }
        #endregion Method


        #region Rotary Valve Position
        /// <summary>
        /// Returns one RotaryValvePosition for a header and step, or a new, empty one.
        /// </summary>
        public RotaryValvePosition GetRotaryValvePosition(long headerId, string step)
        {
            RotaryValvePosition result = TryGetRotaryValvePosition(headerId, step);

            return result;
        }

        private RotaryValvePosition TryGetRotaryValvePosition(long headerId, string step)
        {
            try
            {
                if (CanOpen())
                {
                    return GettingRotaryValvePosition(headerId, step);
                }
            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex.Message);
                Debug.WriteLine(ex.StackTrace);
            }

            return new RotaryValvePosition();
        }

        private RotaryValvePosition GettingRotaryValvePosition(long headerId, string step)
        {
            using (BrivabexSQL2015Entities e7200 = new BrivabexSQL2015Entities(ConnectionString))
            {
                // Matches on both HeaderId and Step. A step with no stored position produces the
                // default object, not an exception.
                IQueryable<RotaryValvePosition> query = e7200.RotaryValvePositions.Where(x => x.HeaderId == headerId && x.Step == step);
                if (query.Count() > 0)
                {
                    RotaryValvePosition rotaryValvePosition = query.First();
                    return rotaryValvePosition;
                }
            }
            return new RotaryValvePosition();
        }


        /// <summary>
        /// Returns every RotaryValvePosition row for the header.
        /// </summary>
        public List<RotaryValvePosition> GetRotaryValvePosition(long headerId)
        {
            List<RotaryValvePosition> result = TryGetRotaryValvePosition(headerId);

            return result;
        }

        private List<RotaryValvePosition> TryGetRotaryValvePosition(long headerId)
        {
            try
            {
                if (CanOpen())
                {
                    return GettingRotaryValvePosition(headerId);
                }
            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex.Message);
                Debug.WriteLine(ex.StackTrace);
            }

            return new List<RotaryValvePosition>();
        }

        private List<RotaryValvePosition> GettingRotaryValvePosition(long headerId)
        {
            using (BrivabexSQL2015Entities e7200 = new BrivabexSQL2015Entities(ConnectionString))
            {
                IQueryable<RotaryValvePosition> query = e7200.RotaryValvePositions.Where(x => x.HeaderId == headerId);
                if (query.Count() > 0)
                {
                    List<RotaryValvePosition> rotaryValvePositions = query.ToList();
                    return rotaryValvePositions;
                }
            }
            return new List<RotaryValvePosition>();
        }
        #endregion Rotary Valve Position

        #region Method Parameter
        /// <summary>
        /// Returns the whole MethodParameter table. Unlike the other getters, it takes no header id
        /// and applies no filter.
        /// </summary>
        public List<MethodParameter> GetMethodParameters()
        {
            List<MethodParameter> result = TryGetMethodParameters();

            return result;
        }

        private List<MethodParameter> TryGetMethodParameters()
        {
            try
            {
                if (CanOpen())
                {
                    return GettingMethodParameters();
                }
            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex.Message);
                Debug.WriteLine(ex.StackTrace);
            }

            return new List<MethodParameter>();
        }

        private List<MethodParameter> GettingMethodParameters()
        {
            using (BrivabexSQL2015Entities e7200 = new BrivabexSQL2015Entities(ConnectionString))
            {
                // The DbSet is queried directly: Count runs one server query over the full table,
                // and ToList loads every row.
                DbSet<MethodParameter> methods = e7200.MethodParameters;
                if (methods.Count() > 0)
                {
                    return methods.ToList();
                }
            }
            return new List<MethodParameter>();
        }
        #endregion Method Parameter

        #region Flow
        /// <summary>
        /// Returns every flow for the header, whatever its type.
        /// </summary>
        public List<Flow> GetFlow(long headerId)
        {
            List<Flow> result = TryGetFlow(headerId);

            return result;
        }

        /// <summary>
        /// Same rows as GetFlow(headerId), keyed by FlowTypes so that one type can be looked up
        /// directly.
        /// </summary>
        public IReadOnlyDictionary<FlowTypes, Flow> GetFlowDictionary(long headerId)
        {
            IReadOnlyDictionary<FlowTypes, Flow> result = TryGetFlowDictionary(headerId);

            return result;
        }
        /// <summary>
        /// Declared to return the read-only interface. Both the success path and the fallback build
        /// a ReadOnlyDictionary behind it.
        /// </summary>
        private IReadOnlyDictionary<FlowTypes, Flow> TryGetFlowDictionary(long headerId)
        {
            try
            {
                if (CanOpen())
                {
                    return GettingFlowDictionary(headerId);
                }
            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex.Message);
                Debug.WriteLine(ex.StackTrace);
            }

            // An empty dictionary, not null, so callers can call TryGetValue without a null check.
            return new ReadOnlyDictionary<FlowTypes, Flow>(new Dictionary<FlowTypes, Flow>());
        }

        private List<Flow> TryGetFlow(long headerId)
        {
            try
            {
                if (CanOpen())
                {
                    return GettingFlow(headerId);
                }
            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex.Message);
                Debug.WriteLine(ex.StackTrace);
            }

            return new List<Flow>();
        }

        private List<Flow> GettingFlow(long headerId)
        {
            using (BrivabexSQL2015Entities e7200 = new BrivabexSQL2015Entities(ConnectionString))
            {
                // Same filter as GettingFlowDictionary, but the rows stay in list form, so
                // duplicate flow types are kept here rather than rejected.
                IQueryable<Flow> query = e7200.Flows.Where(x => x.HeaderId == headerId);
                if (query.Count() > 0)
                {
                    List<Flow> flows = query.ToList();
                    return flows;
                }
            }
            return new List<Flow>();
        }
        /// <summary>
        /// Enumerates the flows while the context is open and indexes them by flow type.
        /// </summary>
        private IReadOnlyDictionary<FlowTypes, Flow> GettingFlowDictionary(long headerId)
        {
            using (BrivabexSQL2015Entities e7200 =
                       new BrivabexSQL2015Entities(ConnectionString))
            {
                IQueryable<Flow> query =
                    e7200.Flows.Where(x => x.HeaderId == headerId);
                if (query.Count() > 0)
                {
                    Dictionary<FlowTypes, Flow> flows =
                        new Dictionary<FlowTypes, Flow>();
                    foreach (Flow flow in query)
                    {
                        // FlowTypeId is cast to the enum without a range check, so an id with no
                        // named member still becomes a key. Two flows with the same FlowTypeId
                        // under one header make Add throw, and the caller then gets an empty
                        // dictionary.
                        flows
                            .Add((FlowTypes) flow.FlowTypeId, flow);
                    }

                    IReadOnlyDictionary<FlowTypes, Flow> result =
                        new ReadOnlyDictionary<FlowTypes, Flow>(flows);
                    return
                        result;
                }
            }

            return new ReadOnlyDictionary<FlowTypes, Flow>(new Dictionary<FlowTypes, Flow>());
        }
        #endregion Flow

        #region Other Data Point Type
        /// <summary>
        /// Returns the whole OtherDataPointType table, with no header filter.
        /// </summary>
        public List<OtherDataPointType> GetOtherDataPointTypes()
        {
            List<OtherDataPointType> result = TryGetOtherDataPointTypes();

            return result;
        }

        private List<OtherDataPointType> TryGetOtherDataPointTypes()
        {
            try
            {
                if (CanOpen())
                {
                    return GettingOtherDataPointTypes();
                }
            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex.Message);
                Debug.WriteLine(ex.StackTrace);
            }

            return new List<OtherDataPointType>();
        }

        private List<OtherDataPointType> GettingOtherDataPointTypes()
        {
            using (BrivabexSQL2015Entities e7200 = new BrivabexSQL2015Entities(ConnectionString))
            {
                // Takes the DbSet itself, so Count and ToList each run over the full table.
                DbSet<OtherDataPointType> OtherDataPointTypes = e7200.OtherDataPointTypes;
                if (OtherDataPointTypes.Count() > 0)
                {
                    return OtherDataPointTypes.ToList();
                }
            }
            return new List<OtherDataPointType>();
        }
        #endregion Other Data Point Type

        #region Other Data Point
        /// <summary>
        /// Returns the OtherDataPoint rows for one header, or an empty list.
        /// </summary>
        public List<OtherDataPoint> GetOtherDataPoints(long headerId)
        {
            List<OtherDataPoint> result = TryGetOtherDataPoints(headerId);

            return result;
        }

        private List<OtherDataPoint> TryGetOtherDataPoints(long headerId)
        {
            try
            {
                if (CanOpen())
                {
                    return GettingOtherDataPoints(headerId);
                }
            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex.Message);
                Debug.WriteLine(ex.StackTrace);
            }

            return new List<OtherDataPoint>();
        }

        private List<OtherDataPoint> GettingOtherDataPoints(long headerId)
        {
            using (BrivabexSQL2015Entities e7200 = new BrivabexSQL2015Entities(ConnectionString))
            {
                // Filters by HeaderId only. The rows come back in database order, and any link to
                // OtherDataPointType is left for the caller to resolve.
                IQueryable<OtherDataPoint> query = e7200.OtherDataPoints.Where(x => x.HeaderId == headerId);
                if (query.Count() > 0)
                {
                    List<OtherDataPoint> OtherDataPoints = query.ToList();
                    return OtherDataPoints;
                }
            }
            return new List<OtherDataPoint>();
        }
        #endregion Other Data Point



    }

}

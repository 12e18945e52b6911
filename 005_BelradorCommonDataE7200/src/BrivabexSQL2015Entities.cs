/*
 * Entity Framework context for the run database: it exposes one set per table, from run headers to
 * their per-step readings and lookup lists, and maps each entity to a table with its own singular
 * class name.
 */
namespace Belrador.Common.Data.E7200
{
    using System;
    using System.Data.Entity;
    using System.Data.Entity.Infrastructure;
    using System.Data.Entity.ModelConfiguration.Conventions;
    
    public partial class BrivabexSQL2015Entities : DbContext
    {
        public BrivabexSQL2015Entities(string nameOrConnectionString)
            : base(nameOrConnectionString)
        {
        }
    
        /// <summary>
        /// The name= form makes Entity Framework require a connection string of that name in the
        /// application config, and it throws when none is found.
        /// </summary>
        public BrivabexSQL2015Entities()
            : base("name=BrivabexSQL2015Entities")
        {
        }
    
        /// <summary>
        /// The model's metadata is not shipped, so the entities are mapped here: each table is
        /// named for its entity, keys and relations follow the names, and a method parameter's
        /// name holds 50 characters at most.
        /// </summary>
        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            // Without this, a class such as Header would map to a table named Headers instead of
            // Header.
            modelBuilder.Conventions.Remove<PluralizingTableNameConvention>();
            modelBuilder.Entity<MethodParameter>().Property(parameter => parameter.Value).HasMaxLength(50);
        }
    
        public virtual DbSet<AS7650> AS7650 { get; set; }
        public virtual DbSet<ASRotary> ASRotaries { get; set; }
        public virtual DbSet<Event> Events { get; set; }
        public virtual DbSet<Flow> Flows { get; set; }
        public virtual DbSet<FlowType> FlowTypes { get; set; }
        public virtual DbSet<Method> Methods { get; set; }
        public virtual DbSet<OtherDataPoint> OtherDataPoints { get; set; }
        public virtual DbSet<RotaryValvePosition> RotaryValvePositions { get; set; }
        public virtual DbSet<RunType> RunTypes { get; set; }
        /// <summary>
        /// Inside this namespace Version names the entity, not System.Version, since types of the
        /// enclosing namespace win over its using directives.
        /// </summary>
        public virtual DbSet<Version> Versions { get; set; }
        public virtual DbSet<Header> Headers { get; set; }
        public virtual DbSet<MethodParameter> MethodParameters { get; set; }
        public virtual DbSet<OtherDataPointType> OtherDataPointTypes { get; set; }
        public virtual DbSet<ZoneTemperature> ZoneTemperatures { get; set; }
    }
}

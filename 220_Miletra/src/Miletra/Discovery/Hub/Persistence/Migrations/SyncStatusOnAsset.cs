/*
 * Adds a non-null integer column named sync_status_on_asset to the remote_asset table and removes
 * it again on rollback, as one step in HubContext's Entity Framework Core migration chain. Up and
 * Down are inverse schema changes, while BuildTargetModel describes the whole model as it stands
 * once this migration is applied. That model is built by registering each entity type by name,
 * together with a configuration delegate. Each delegate is created once, stored in a static field
 * of the nested EntityConfigurationCache and reused on later builds.
 */
namespace Miletra.Discovery.Hub.Persistence.Migrations;
using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore;

[DbContext (typeof (HubContext))]
[Migration ("20230718122828_SyncStatusOnAsset")]
public partial class SyncStatusOnAsset : Migration {
	/// <summary>
	/// EF Core builds migrations through a parameterless constructor, so this one must remain
	/// public and take no arguments.
	/// </summary>
	public SyncStatusOnAsset () : base () { }

	/// <summary>
	/// Applies the schema change when the database moves forward past this migration; EF Core then
	/// records the migration ID in its history table so it is not applied twice.
	/// </summary>
	protected override void Up (MigrationBuilder migrationBuilder)
	{
		// The CLR type is int, but the explicit store type "uint" is what appears in the generated
		// column definition. The default of 0 lets the column be non-null on a table that already
		// has rows: a table holding 3 assets gains the column with value 0 in all 3 rows. Without
		// the default, adding a non-null column to a populated table would fail.
		migrationBuilder.AddColumn<int> ("sync_status_on_asset", "remote_asset", "uint", nullable: false, defaultValue: 0);
	}

	/// <summary>
	/// Reverses Up when the database is rolled back to an earlier migration.
	/// </summary>
	protected override void Down (MigrationBuilder migrationBuilder)
	{
		// Dropping the column discards every stored status value, so rolling back and then
		// reapplying leaves every row at the default of 0 rather than at its earlier value.
		migrationBuilder.DropColumn ("sync_status_on_asset", "remote_asset");
	}

	/// <summary>
	/// Builds the snapshot of the model after this migration. EF Core compares it with the model at
	/// hand, so every entity that exists at this point must be registered here, not only the one
	/// whose column changes.
	/// </summary>
	protected override void BuildTargetModel (ModelBuilder modelBuilder)
	{
		// Attaches metadata to the snapshot model and does not describe any table or column.
		modelBuilder.HasAnnotation ("ProductVersion", "8.0.0");
		// Each line follows the same caching pattern. If the static field is null, the method
		// group is turned into a delegate bound to Instance, stored in the field and passed on. On
		// every later call, the stored delegate is passed as it is. So the first build of this
		// model creates each delegate once, and later builds create none. The EF Core migrations
		// history entity is registered first by its literal name.
		modelBuilder.Entity ("Microsoft.EntityFrameworkCore.Storage.EFMigrationsHistory", EntityConfigurationCache.CachedEntityConfigurer01 ?? (EntityConfigurationCache.CachedEntityConfigurer01 = EntityConfigurationCache.Instance.ConfigureEntity01));
		// These entities are registered under their full type names as literal strings. A
		// string-named entity lets the snapshot describe the model without depending on the
		// current model classes, which may change in later code.
		modelBuilder.Entity ("Miletra.Discovery.Hub.Persistence.Model.AssetModel", EntityConfigurationCache.CachedEntityConfigurer02 ?? (EntityConfigurationCache.CachedEntityConfigurer02 = EntityConfigurationCache.Instance.ConfigureEntity02));
		modelBuilder.Entity ("Miletra.Discovery.Hub.Persistence.Model.BundledDiscoveryLogModel", EntityConfigurationCache.CachedEntityConfigurer03 ?? (EntityConfigurationCache.CachedEntityConfigurer03 = EntityConfigurationCache.Instance.ConfigureEntity03));
		modelBuilder.Entity ("Miletra.Discovery.Hub.Persistence.Model.ContactMappingModel", EntityConfigurationCache.CachedEntityConfigurer04 ?? (EntityConfigurationCache.CachedEntityConfigurer04 = EntityConfigurationCache.Instance.ConfigureEntity04));
		modelBuilder.Entity ("Miletra.Discovery.Hub.Persistence.Model.MessagingEndpointModel", EntityConfigurationCache.CachedEntityConfigurer05 ?? (EntityConfigurationCache.CachedEntityConfigurer05 = EntityConfigurationCache.Instance.ConfigureEntity05));
		modelBuilder.Entity ("Miletra.Discovery.Hub.Persistence.Model.DiscoveryKeyMappingModel", EntityConfigurationCache.CachedEntityConfigurer06 ?? (EntityConfigurationCache.CachedEntityConfigurer06 = EntityConfigurationCache.Instance.ConfigureEntity06));
		modelBuilder.Entity ("Miletra.Discovery.Hub.Persistence.Model.SiteMappingModel", EntityConfigurationCache.CachedEntityConfigurer07 ?? (EntityConfigurationCache.CachedEntityConfigurer07 = EntityConfigurationCache.Instance.ConfigureEntity07));
		// From here on, the entity name is looked up with StringTable.Get using an integer key
		// rather than written out, and each line still has its own cached delegate.
		modelBuilder.Entity (StringTable.Get (-1524005162), EntityConfigurationCache.CachedEntityConfigurer08 ?? (EntityConfigurationCache.CachedEntityConfigurer08 = EntityConfigurationCache.Instance.ConfigureEntity08));
		modelBuilder.Entity (StringTable.Get (-1524003811), EntityConfigurationCache.CachedEntityConfigurer09 ?? (EntityConfigurationCache.CachedEntityConfigurer09 = EntityConfigurationCache.Instance.ConfigureEntity09));
		modelBuilder.Entity (StringTable.Get (-1524003959), EntityConfigurationCache.CachedEntityConfigurer10 ?? (EntityConfigurationCache.CachedEntityConfigurer10 = EntityConfigurationCache.Instance.ConfigureEntity10));
		modelBuilder.Entity (StringTable.Get (-1524004631), EntityConfigurationCache.CachedEntityConfigurer11 ?? (EntityConfigurationCache.CachedEntityConfigurer11 = EntityConfigurationCache.Instance.ConfigureEntity11));
		modelBuilder.Entity (StringTable.Get (-1524004651), EntityConfigurationCache.CachedEntityConfigurer12 ?? (EntityConfigurationCache.CachedEntityConfigurer12 = EntityConfigurationCache.Instance.ConfigureEntity12));
		modelBuilder.Entity (StringTable.Get (-1524004691), EntityConfigurationCache.CachedEntityConfigurer13 ?? (EntityConfigurationCache.CachedEntityConfigurer13 = EntityConfigurationCache.Instance.ConfigureEntity13));
		modelBuilder.Entity (StringTable.Get (-1524003847), EntityConfigurationCache.CachedEntityConfigurer14 ?? (EntityConfigurationCache.CachedEntityConfigurer14 = EntityConfigurationCache.Instance.ConfigureEntity14));
		modelBuilder.Entity (StringTable.Get (-1524004724), EntityConfigurationCache.CachedEntityConfigurer15 ?? (EntityConfigurationCache.CachedEntityConfigurer15 = EntityConfigurationCache.Instance.ConfigureEntity15));
		modelBuilder.Entity (StringTable.Get (-1524004834), EntityConfigurationCache.CachedEntityConfigurer16 ?? (EntityConfigurationCache.CachedEntityConfigurer16 = EntityConfigurationCache.Instance.ConfigureEntity16));
		modelBuilder.Entity (StringTable.Get (-1524004055), EntityConfigurationCache.CachedEntityConfigurer17 ?? (EntityConfigurationCache.CachedEntityConfigurer17 = EntityConfigurationCache.Instance.ConfigureEntity17));
		modelBuilder.Entity (StringTable.Get (-1524004799), EntityConfigurationCache.CachedEntityConfigurer18 ?? (EntityConfigurationCache.CachedEntityConfigurer18 = EntityConfigurationCache.Instance.ConfigureEntity18));
		modelBuilder.Entity (StringTable.Get (-1524003924), EntityConfigurationCache.CachedEntityConfigurer19 ?? (EntityConfigurationCache.CachedEntityConfigurer19 = EntityConfigurationCache.Instance.ConfigureEntity19));
		modelBuilder.Entity (StringTable.Get (-1524001179), EntityConfigurationCache.CachedEntityConfigurer20 ?? (EntityConfigurationCache.CachedEntityConfigurer20 = EntityConfigurationCache.Instance.ConfigureEntity20));
		modelBuilder.Entity (StringTable.Get (-1524001195), EntityConfigurationCache.CachedEntityConfigurer21 ?? (EntityConfigurationCache.CachedEntityConfigurer21 = EntityConfigurationCache.Instance.ConfigureEntity21));
		modelBuilder.Entity (StringTable.Get (-1524004802), EntityConfigurationCache.CachedEntityConfigurer22 ?? (EntityConfigurationCache.CachedEntityConfigurer22 = EntityConfigurationCache.Instance.ConfigureEntity22));
		// Several keys repeat earlier ones, such as those first used for the 11th through 14th
		// delegates. If a key yields the same name again, EF Core's Entity(string, Action) finds
		// the entity type it already registered and applies the new delegate to it on top of the
		// earlier settings.
		modelBuilder.Entity (StringTable.Get (-1524004631), EntityConfigurationCache.CachedEntityConfigurer23 ?? (EntityConfigurationCache.CachedEntityConfigurer23 = EntityConfigurationCache.Instance.ConfigureEntity23));
		modelBuilder.Entity (StringTable.Get (-1524004651), EntityConfigurationCache.CachedEntityConfigurer24 ?? (EntityConfigurationCache.CachedEntityConfigurer24 = EntityConfigurationCache.Instance.ConfigureEntity24));
		modelBuilder.Entity (StringTable.Get (-1524004691), EntityConfigurationCache.CachedEntityConfigurer25 ?? (EntityConfigurationCache.CachedEntityConfigurer25 = EntityConfigurationCache.Instance.ConfigureEntity25));
		modelBuilder.Entity (StringTable.Get (-1524003847), EntityConfigurationCache.CachedEntityConfigurer26 ?? (EntityConfigurationCache.CachedEntityConfigurer26 = EntityConfigurationCache.Instance.ConfigureEntity26));
		modelBuilder.Entity (StringTable.Get (-1524004834), EntityConfigurationCache.CachedEntityConfigurer27 ?? (EntityConfigurationCache.CachedEntityConfigurer27 = EntityConfigurationCache.Instance.ConfigureEntity27));
		modelBuilder.Entity (StringTable.Get (-1524004055), EntityConfigurationCache.CachedEntityConfigurer28 ?? (EntityConfigurationCache.CachedEntityConfigurer28 = EntityConfigurationCache.Instance.ConfigureEntity28));
		modelBuilder.Entity (StringTable.Get (-1524004799), EntityConfigurationCache.CachedEntityConfigurer29 ?? (EntityConfigurationCache.CachedEntityConfigurer29 = EntityConfigurationCache.Instance.ConfigureEntity29));
		modelBuilder.Entity (StringTable.Get (-1524001179), EntityConfigurationCache.CachedEntityConfigurer30 ?? (EntityConfigurationCache.CachedEntityConfigurer30 = EntityConfigurationCache.Instance.ConfigureEntity30));
		modelBuilder.Entity (StringTable.Get (-1524001195), EntityConfigurationCache.CachedEntityConfigurer31 ?? (EntityConfigurationCache.CachedEntityConfigurer31 = EntityConfigurationCache.Instance.ConfigureEntity31));
		modelBuilder.Entity (StringTable.Get (-1524004802), EntityConfigurationCache.CachedEntityConfigurer32 ?? (EntityConfigurationCache.CachedEntityConfigurer32 = EntityConfigurationCache.Instance.ConfigureEntity32));
		modelBuilder.Entity (StringTable.Get (-1524004631), EntityConfigurationCache.CachedEntityConfigurer33 ?? (EntityConfigurationCache.CachedEntityConfigurer33 = EntityConfigurationCache.Instance.ConfigureEntity33));
		modelBuilder.Entity (StringTable.Get (-1524004691), EntityConfigurationCache.CachedEntityConfigurer34 ?? (EntityConfigurationCache.CachedEntityConfigurer34 = EntityConfigurationCache.Instance.ConfigureEntity34));
		modelBuilder.Entity (StringTable.Get (-1524004724), EntityConfigurationCache.CachedEntityConfigurer35 ?? (EntityConfigurationCache.CachedEntityConfigurer35 = EntityConfigurationCache.Instance.ConfigureEntity35));
		// The last registration reuses a key already seen twice before, so its delegate runs after
		// the others for that name. Changing the order of these lines could therefore change which
		// settings are applied last.
		modelBuilder.Entity (StringTable.Get (-1524004802), EntityConfigurationCache.CachedEntityConfigurer36 ?? (EntityConfigurationCache.CachedEntityConfigurer36 = EntityConfigurationCache.Instance.ConfigureEntity36));
	}

	[Serializable]
	private sealed partial class EntityConfigurationCache {
		/// <summary>
		/// Holds one cached configuration delegate for each registration in BuildTargetModel, 36 in
		/// all, matched by number. A field stays null until its line first runs and is then reused
		/// on every later build. Because the fields are static, the cache is shared by every
		/// instance of this migration in the process.
		/// </summary>
		public static Action<EntityTypeBuilder> CachedEntityConfigurer01;
		public static Action<EntityTypeBuilder> CachedEntityConfigurer02;
		public static Action<EntityTypeBuilder> CachedEntityConfigurer03;
		public static Action<EntityTypeBuilder> CachedEntityConfigurer04;
		public static Action<EntityTypeBuilder> CachedEntityConfigurer05;
		public static Action<EntityTypeBuilder> CachedEntityConfigurer06;
		public static Action<EntityTypeBuilder> CachedEntityConfigurer07;
		public static Action<EntityTypeBuilder> CachedEntityConfigurer08;
		public static Action<EntityTypeBuilder> CachedEntityConfigurer09;
		public static Action<EntityTypeBuilder> CachedEntityConfigurer10;
		public static Action<EntityTypeBuilder> CachedEntityConfigurer11;
		public static Action<EntityTypeBuilder> CachedEntityConfigurer12;
		public static Action<EntityTypeBuilder> CachedEntityConfigurer13;
		public static Action<EntityTypeBuilder> CachedEntityConfigurer14;
		public static Action<EntityTypeBuilder> CachedEntityConfigurer15;
		public static Action<EntityTypeBuilder> CachedEntityConfigurer16;
		public static Action<EntityTypeBuilder> CachedEntityConfigurer17;
		public static Action<EntityTypeBuilder> CachedEntityConfigurer18;
		public static Action<EntityTypeBuilder> CachedEntityConfigurer19;
		public static Action<EntityTypeBuilder> CachedEntityConfigurer20;
		public static Action<EntityTypeBuilder> CachedEntityConfigurer21;
		public static Action<EntityTypeBuilder> CachedEntityConfigurer22;
		public static Action<EntityTypeBuilder> CachedEntityConfigurer23;
		public static Action<EntityTypeBuilder> CachedEntityConfigurer24;
		public static Action<EntityTypeBuilder> CachedEntityConfigurer25;
		public static Action<EntityTypeBuilder> CachedEntityConfigurer26;
		public static Action<EntityTypeBuilder> CachedEntityConfigurer27;
		public static Action<EntityTypeBuilder> CachedEntityConfigurer28;
		public static Action<EntityTypeBuilder> CachedEntityConfigurer29;
		public static Action<EntityTypeBuilder> CachedEntityConfigurer30;
		public static Action<EntityTypeBuilder> CachedEntityConfigurer31;
		public static Action<EntityTypeBuilder> CachedEntityConfigurer32;
		public static Action<EntityTypeBuilder> CachedEntityConfigurer33;
		public static Action<EntityTypeBuilder> CachedEntityConfigurer34;
		public static Action<EntityTypeBuilder> CachedEntityConfigurer35;
		public static Action<EntityTypeBuilder> CachedEntityConfigurer36;
		/// <summary>
		/// The single object that every cached delegate is bound to. Being static and readonly, it
		/// is created once when the class is initialized and never replaced, so all 36 delegates
		/// share the same target.
		/// </summary>
		public static readonly EntityConfigurationCache Instance = new EntityConfigurationCache ();

		/// <summary>
		/// Has no state of its own to set up. Instance is the only object that BuildTargetModel
		/// binds delegates to.
		/// </summary>
		public EntityConfigurationCache () { }
	}
}

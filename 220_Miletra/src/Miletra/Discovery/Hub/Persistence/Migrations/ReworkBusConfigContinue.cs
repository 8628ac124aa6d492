/*
 * Reshapes the MqttBusOptions table: Up drops three columns, renames the two gateway credential
 * columns to Password and Username, and makes Username optional, while Down reverses each step.
 * The data in the dropped columns cannot be recovered by Down.
 */
using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Miletra.Discovery.Hub.Persistence.Migrations
{
	[DbContext(typeof(HubContext))]
	[Migration("20230817095334_ReworkBusConfigContinue")]
	public class ReworkBusConfigContinue : Migration
	{
		protected override void Up(MigrationBuilder migrationBuilder)
		{
			migrationBuilder.DropColumn(
				name: "BusConfigType",
				table: "MqttBusOptions");

			migrationBuilder.DropColumn(
				name: "SensorId",
				table: "MqttBusOptions");

			migrationBuilder.DropColumn(
				name: "SensorId1",
				table: "MqttBusOptions");

			migrationBuilder.RenameColumn(
				name: "GatewayPassword",
				table: "MqttBusOptions",
				newName: "Password");

			migrationBuilder.RenameColumn(
				name: "GatewayName",
				table: "MqttBusOptions",
				newName: "Username");

			// Must run after the rename above, because it addresses the column by its new name
			// Username; afterwards rows may store null there.
			migrationBuilder.AlterColumn<string>(
				name: "Username",
				table: "MqttBusOptions",
				type: "TEXT",
				nullable: true,
				oldClrType: typeof(string),
				oldType: "TEXT");
		}

		/// <summary>
		/// Renames come first so that the later AlterColumn finds GatewayName. The columns it adds
		/// back start empty or with their defaults.
		/// </summary>
		protected override void Down(MigrationBuilder migrationBuilder)
		{
			migrationBuilder.RenameColumn(
				name: "Password",
				table: "MqttBusOptions",
				newName: "GatewayPassword");

			migrationBuilder.RenameColumn(
				name: "Username",
				table: "MqttBusOptions",
				newName: "GatewayName");

			migrationBuilder.AddColumn<Guid>(
				name: "BusConfigType",
				table: "MqttBusOptions",
				type: "TEXT",
				nullable: false,
				defaultValue: new Guid("00000000-0000-0000-0000-000000000000"));

			// Makes GatewayName required again, with an empty string as its default.
			migrationBuilder.AlterColumn<string>(
				name: "GatewayName",
				table: "MqttBusOptions",
				type: "TEXT",
				nullable: false,
				defaultValue: "",
				oldClrType: typeof(string),
				oldType: "TEXT",
				oldNullable: true);

			migrationBuilder.AddColumn<int>(
				name: "SensorId",
				table: "MqttBusOptions",
				type: "INTEGER",
				nullable: true);

			migrationBuilder.AddColumn<string>(
				name: "SensorId1",
				table: "MqttBusOptions",
				type: "TEXT",
				nullable: true);
		}

		/// <summary>
		/// Records only the product version annotation for this migration's target model.
		/// </summary>
		protected override void BuildTargetModel(ModelBuilder modelBuilder)
		{
			modelBuilder.HasAnnotation("ProductVersion", "7.0.10");
		}
	}
}

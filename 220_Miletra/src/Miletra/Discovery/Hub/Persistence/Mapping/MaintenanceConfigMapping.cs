/*
 * Stores MaintenanceConfig.CronInfo as a JSON text column, converting it on each write and read.
 */
using System.Text.Json;
using Miletra.Discovery.Model;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Miletra.Discovery.Hub.Persistence.Mapping
{
	public class MaintenanceConfigMapping : IEntityTypeConfiguration<MaintenanceConfig>
	{
		public MaintenanceConfigMapping()
		{
		}
		public void Configure(EntityTypeBuilder<MaintenanceConfig> builder)
		{
			// If the stored text deserializes to null, such as the JSON literal null, a new
			// CronInfo is used so the property is never null.
			builder.Property((MaintenanceConfig p) => p.CronInfo).HasConversion((CronInfo x) => JsonSerializer.Serialize(x, JsonSerializerOptions.Default), (string s) => JsonSerializer.Deserialize<CronInfo>(s, JsonSerializerOptions.Default) ?? new CronInfo());
		}
	}
}

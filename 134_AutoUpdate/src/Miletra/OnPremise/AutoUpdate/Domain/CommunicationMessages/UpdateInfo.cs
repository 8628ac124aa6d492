/*
 * Pairs a set of installed components to update with one target version.
 */
using System;
using System.Collections.Generic;

namespace Miletra.OnPremise.AutoUpdate.Domain.CommunicationMessages;

public record UpdateInfo(IEnumerable<InstalledComponent> ComponentsToUpdate, Version VersionToUpdateTo);

/*
 * Describes a decoded license, with its type, status, order details and end date, plus checks for
 * feature access, permission to run and exceeding limits.
 */
using Miletra.Discovery.Common.License.Enums;
using System;

namespace Miletra.Discovery.Common.License.Interfaces;

public interface ILicense
{
    bool HasAccessToFeatures();

    bool IsAllowedToRun();

    bool IsOverLimit();

    LicenseType Type { get; }

    LicenseStatus Status { get; }

    string OrderReference { get; }

    string OrderedByEmail { get; }

    DateTime LicenseEndDate { get; }
}

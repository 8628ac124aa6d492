/*
 * Holds the one attribute read from server objects, with its Description giving the lowercase
 * attribute name.
 */
using System.ComponentModel;

namespace Miletra.ActiveDirectoryScanning.Enums;

public enum ActiveDirectoryServerAttribute
{
    [Description("serverreference")]
    ServerReference
}

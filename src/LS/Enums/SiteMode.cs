namespace LS.Enums
{
    /// <summary>What the site runs as: the full console (Default), the helpdesk alone, or under a PSA plan (the licence overview
    /// hides the plan row for Default and greys out key changes for PSA).</summary>
    public enum SiteMode { Default, Helpdesk, PSA }
}

/*
 * Marks classes that SkillListControl registers when it scans loaded assemblies.
 */
using System;

[AttributeUsage(AttributeTargets.Class)]
public class SkillClassSetupAttribute : Attribute
{
}

namespace GrapeCity.ActiveReports.Extensibility.Rendering.Components.Tablix
{
    /// <summary>
    /// A member of a tablix hierarchy: a static member, a group instance, or the collection of a
    /// group's instances; with the members below it.
    /// </summary>
    public interface ITablixMember
    {
        bool IsCollection { get; }

        IItemCollection<ITablixMember> Children { get; }
    }
}

namespace GrapeCity.ActiveReports.Extensibility.Rendering.Components.Tablix
{
    /// <summary>
    /// The row or column hierarchy of a tablix: its top members.
    /// </summary>
    public interface ITablixHierarchy
    {
        IItemCollection<ITablixMember> MemberCollection { get; }
    }
}

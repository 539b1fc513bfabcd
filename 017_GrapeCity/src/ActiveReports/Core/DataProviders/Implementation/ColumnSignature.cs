using System;

namespace GrapeCity.ActiveReports.Core.DataProviders.Implementation
{
  /// <summary>
  /// Name and type of a column. Equality and the hash use only the name.
  /// </summary>
  internal struct ColumnSignature
  {
    private readonly string _name;
    private readonly Type _type;

    /// <param name="name">name</param>
    /// <param name="type">type</param>
    public ColumnSignature(string name, Type type)
    {
      if (name == null)
        throw new ArgumentNullException(ResourceLoader.LookupResource(1922));

      if (type == null)
        throw new ArgumentNullException(ResourceLoader.LookupResource(1948));
      _name = name;
      _type = type;
    }

    public string Name
    { get { return _name; } }

    public Type Type
    { get { return _type; } }

    public override string ToString()
    {
      return Name + ResourceLoader.LookupResource(1969) + Type.ToString() + ResourceLoader.LookupResource(1971);
    }

    /// <param name="obj">obj</param>
    public override bool Equals(object obj)
    {
      bool ret;
      if (obj is ColumnSignature)
      {
        ret = Equals((ColumnSignature)obj);
      }
      else
      {
        ret = false;
      }
      return ret;
    }

    private bool Equals(ColumnSignature obj)
    {
      return obj.Name == Name;
    }

    public override int GetHashCode()
    {
      // Only the name is hashed, matching Equals.
      return Name.GetHashCode();
    }
  }
}

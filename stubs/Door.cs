// Stand-in for the Door add-on library: creates .NET objects by type name. Written from the calls
// in src/b4p.cs.
namespace Door
{
  public class Object
  {
    /// <summary>Appended to a type name of System.Drawing so that Type.GetType finds it.</summary>
    public static string System_Drawing = ", " + typeof(System.Drawing.Bitmap).Assembly.FullName;
    public object Value;

    public Object(bool unused)
    {
    }

    public void CreateNew(string typeName, object[] args)
    {
      Value = System.Activator.CreateInstance(System.Type.GetType(typeName, true), args);
    }
  }

  public class ObjectArray
  {
    public object[] Value;

    public ObjectArray(int size)
    {
      Value = new object[size];
    }

    public void SetObject(int index, object value)
    {
      Value[index] = value;
    }
  }
}

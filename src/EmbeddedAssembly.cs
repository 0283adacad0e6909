using System.Collections.Generic;
using System.IO;
using System.Reflection;

/// Loads assemblies embedded as resources of this program and hands them to the AssemblyResolve
/// handler, so the program runs from its own exe.
public static class EmbeddedAssembly
{
    static Dictionary<string, Assembly> dicAsm = new Dictionary<string, Assembly>();

    /// <summary>
    /// Loads the resource "&lt;nameSpace&gt;.&lt;fileName&gt;", e.g. "TG_RenreTra.Parser.dll".
    /// </summary>
    public static void Load(string nameSpace, string fileName)
    {
        string resName = nameSpace + "." + fileName;
        using (Stream stm = Assembly.GetExecutingAssembly().GetManifestResourceStream(resName))
        {
            if (stm == null)
                throw new FileNotFoundException("Embedded resource " + GST.quot(resName) + " not found.");
            byte[] ba = new byte[(int)stm.Length];
            stm.Read(ba, 0, ba.Length);
            Assembly asm = Assembly.Load(ba);
            dicAsm[asm.FullName] = asm;
        }
    }

    /// <summary>Returns the loaded assembly of this full name, null for any other name.</summary>
    public static Assembly Get(string assemblyFullName)
    {
        Assembly asm;
        return dicAsm.TryGetValue(assemblyFullName, out asm) ? asm : null;
    }
}

/*
 * Creates an instance of a named class from an assembly identified by its simple name. It looks
 * first among the assemblies already in the current AppDomain and otherwise loads
 * librarypath\libname.dll. Failures are recorded in the inherited Error and Message, and the
 * method returns null.
 */
using System;
using System.Linq;
using System.Reflection;

namespace NCommonLibrary
{
    public class NReflection : NCommonBase
    {

        public object GetClassInstance(string librarypath, string libname, string classname)
        {
            
            object instance = null;
            try
            {
                Assembly[] loadedAssemblies = AppDomain.CurrentDomain.GetAssemblies();

                foreach (Assembly assembly in loadedAssemblies)
                {
                    // The simple assembly name must match exactly, including case. classname must
                    // be the full namespace-qualified name, or GetType returns null and
                    // CreateInstance throws, which the catch records.
                    if (assembly.GetName().Name == libname)
                    {
                        Type type = assembly.GetType(classname);
                        return Activator.CreateInstance(type);

                    }
                }

                // The path is joined with a backslash and ".dll" is appended. LoadFrom loads the
                // file, and the rescan below then finds the assembly by name.
                AppDomain.CurrentDomain.Load(Assembly.LoadFrom(librarypath + "\\" + libname + ".dll").FullName);
                loadedAssemblies = AppDomain.CurrentDomain.GetAssemblies();
                foreach (Assembly assembly in loadedAssemblies)
                {
                    if (assembly.GetName().Name == libname)
                    {
                        Type type = assembly.GetType(classname);
                        instance = Activator.CreateInstance(type);
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                // Error is set here and is not cleared by later successful calls.
                Error = true;
                Message = ex.Message;
               
            }
            return instance;	 
        }

    }
}

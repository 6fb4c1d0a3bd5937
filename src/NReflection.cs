using System;
using System.Linq;
using System.Reflection;

namespace NCommonLibrary
{
    public class NReflection : NCommonBase
    {

        public object GetClassInstance(string librarypath, string libname, string classname)
        {
            
            object objtype = null;
            try
            {
                Assembly[] loadedAssemblies = AppDomain.CurrentDomain.GetAssemblies();

                foreach (Assembly ass in loadedAssemblies)
                {
                    if (ass.GetName().Name == libname)
                    {
                        Type tassembly = ass.GetType(classname);
                        return Activator.CreateInstance(tassembly);

                    }
                }

                AppDomain.CurrentDomain.Load(Assembly.LoadFrom(librarypath + "\\" + libname + ".dll").FullName);
                loadedAssemblies = AppDomain.CurrentDomain.GetAssemblies();
                foreach (Assembly ass in loadedAssemblies)
                {
                    if (ass.GetName().Name == libname)
                    {
                        Type tassembly = ass.GetType(classname);
                        objtype = Activator.CreateInstance(tassembly);
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                Error = true;
                Message = ex.Message;
               
            }
            return objtype;	 
        }

    }
}

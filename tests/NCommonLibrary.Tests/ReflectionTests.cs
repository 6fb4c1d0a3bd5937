/*
 * Creates class instances by assembly and type name. It checks three cases: an assembly that is
 * already loaded, a plugin DLL compiled at run time into a temporary folder, and a library name
 * that has no file.
 */
using System.CodeDom.Compiler;
using System.IO;
using System.Text;
using Microsoft.CSharp;
using Xunit;

namespace NCommonLibrary.Tests
{
    public class ReflectionTests
    {
        [Fact]
        public void ClassInstancesComeFromLoadedAndUnloadedLibraries()
        {
            NReflection reflection = new NReflection();
            // An empty folder with "mscorlib" resolves the type from an assembly that is already
            // loaded.
            Assert.IsType<StringBuilder>(reflection.GetClassInstance("", "mscorlib", "System.Text.StringBuilder"));

            string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
            CompilerParameters parameters = new CompilerParameters { OutputAssembly = Path.Combine(folder, "NReflectionPlugin.dll") };
            CompilerResults results = new CSharpCodeProvider().CompileAssemblyFromSource(parameters, "namespace Plugins { public class Greeter { } }");
            Assert.False(results.Errors.HasErrors);
            // The library name is given without ".dll", and the folder decides where the file is
            // looked for.
            object plugin = reflection.GetClassInstance(folder, "NReflectionPlugin", "Plugins.Greeter");
            Assert.Equal("Plugins.Greeter", plugin.GetType().FullName);

            // An unknown library gives null instead of an exception.
            Assert.Null(reflection.GetClassInstance(folder, "NoSuchLibrary", "Plugins.Greeter"));
        }
    }
}

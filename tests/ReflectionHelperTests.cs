/*
 * Checks that ReflectionHelper reads and writes a private field declared on a base class, and
 * calls a private generic method with a supplied type argument.
 */
using Xunit;

namespace EdmGen.Lib.Tests
{
    public class ReflectionHelperTests
    {
        /// <summary>
        /// Gives the helper a private, parameterless generic method; the new() constraint allows
        /// typeof(Inflector) as its type argument.
        /// </summary>
        class Factory
        {
            private T Make<T>() where T : new()
            {
                return new T();
            }
        }

        [Fact]
        public void ReachesNonPublicMembers()
        {
            var service = new SqlNamingService { Inflector = new Inflector() };
            var inflector = new Inflector();

            // _inflector is a private field of the base class NamingService.
            Assert.Same(service.Inflector, ReflectionHelper.GetFieldNonPublic(service, "_inflector"));
            // Reading back through the public Inflector property confirms the write reached the
            // field that property uses.
            ReflectionHelper.SetFieldNonPublic(service, "_inflector", inflector);
            Assert.Same(inflector, service.Inflector);

            Assert.IsType<Inflector>(ReflectionHelper.InvokeGenericNonPublicNoParams(new Factory(), "Make", typeof(Inflector)));
        }
    }
}

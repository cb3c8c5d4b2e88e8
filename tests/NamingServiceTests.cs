/*
 * Checks the three dialect naming services against fixed inputs: entity set and type names,
 * navigation property names across multiplicities and flags, and the rewrite of a final EDMX
 * fragment. Each test builds its service through Create, which assigns an Inflector. Every
 * navigation check except the self-reference ones goes through Navigation, which fixes the
 * arguments those checks leave unused.
 */
using System;
using System.Data.Metadata.Edm;
using Xunit;

namespace EdmGen.Lib.Tests
{
    public class NamingServiceTests
    {
        /// <summary>
        /// Carries two schema attributes; SQL Server expects the text back unchanged, while MySQL
        /// and Oracle expect both attributes removed, which leaves the double spaces in their
        /// expected strings.
        /// </summary>
        const string Edmx = "<Schema store:Schema=\"dbo\" /><EntitySet Schema=\"dbo\" />";

        /// <summary>
        /// The new() constraint lets one call build any NamingService subclass, with the Inflector
        /// set in the initializer.
        /// </summary>
        static T Create<T>() where T : NamingService, new()
        {
            return new T { Inflector = new Inflector() };
        }

        static string Navigation(NamingService service, string storeName, string foreignKeyColumn,
            RelationshipMultiplicity fromEnd, RelationshipMultiplicity toEnd,
            bool hasCollapsedTable = false, bool hasSameMultiplicitySiblings = false)
        {
            // Passes null and false where the self-reference test passes an entity name and true,
            // and puts toEnd before fromEnd in the call.
            return service.NameEntityTypeNavigationProperty(storeName, foreignKeyColumn, null, false,
                hasCollapsedTable, hasSameMultiplicitySiblings, toEnd, fromEnd);
        }

        [Fact]
        public void SqlServerNamesAreKeptAsStored()
        {
            var service = Create<SqlNamingService>();

            // SQL Server keeps the underscore and lower case in the set name, yet the type name is
            // still singularized.
            Assert.Equal("order_lines", service.NameEntitySet("order_lines"));
            Assert.Equal("Customer", service.NameEntityType("Customers"));
            Assert.Equal(Edmx, service.RewriteFinalEdmx(Edmx));
        }

        [Fact]
        public void MySqlNamesBecomePascalCase()
        {
            var service = Create<MySqlNamingService>();

            Assert.Equal("OrderLines", service.NameEntitySet("order_lines"));
            Assert.Equal("OrderLine", service.NameEntityType("order_lines"));
            Assert.Equal("Customers", service.NameEntitySet("customers"));
            // An input without underscores keeps its casing, upper-case tail included.
            Assert.Equal("OrderLINES", service.NameEntitySet("OrderLINES"));
            // From Many to One the name comes from the column, not the table: "customer_id" loses
            // its suffix and becomes "Customer".
            Assert.Equal("Customer", Navigation(service, "companies", "customer_id",
                RelationshipMultiplicity.Many, RelationshipMultiplicity.One));
            Assert.Equal("<Schema  /><EntitySet  />", service.RewriteFinalEdmx(Edmx));
        }

        [Fact]
        public void OracleNamesBecomePascalCase()
        {
            var service = Create<OracleNamingService>();

            Assert.Equal("OrderLines", service.NameEntitySet("ORDER_LINES"));
            Assert.Equal("OrderLine", service.NameEntityType("ORDER_LINES"));
            Assert.Equal("Customers", service.NameEntitySet("CUSTOMERS"));
            Assert.Equal("OrderLines", service.NameEntitySet("OrderLines"));
            // An empty table name is expected to come back empty.
            Assert.Equal("", service.NameEntitySet(""));
            Assert.Equal("Customer", Navigation(service, "COMPANIES", "CUSTOMER_ID",
                RelationshipMultiplicity.Many, RelationshipMultiplicity.One));
            Assert.Equal("<Schema  /><EntitySet  />", service.RewriteFinalEdmx(Edmx));
        }

        [Fact]
        public void InflectionKeepsWordsAlreadyInTheWantedForm()
        {
            var service = Create<SqlNamingService>();

            // Irregular plural: "People" singularizes to "Person", while "Address", already
            // singular, is kept.
            Assert.Equal("Person", service.NameEntityType("People"));
            Assert.Equal("Address", service.NameEntityType("Address"));
            Assert.Equal("People", Navigation(service, "People", "CompanyId",
                RelationshipMultiplicity.One, RelationshipMultiplicity.Many));
        }

        [Fact]
        public void NavigationPropertyNames()
        {
            var service = Create<SqlNamingService>();
            var one = RelationshipMultiplicity.One;
            var many = RelationshipMultiplicity.Many;

            // Collapsed table: the suffix is trimmed, plural only toward Many; without it the column stays.
            Assert.Equal("Extensions", Navigation(service, "Parents", "ExtensionId", one, many, hasCollapsedTable: true));
            // Toward One the trimmed column stays singular.
            Assert.Equal("Extension", Navigation(service, "Parents", "ExtensionId", many, one, hasCollapsedTable: true));
            // "ExtensionKey" has no Id suffix to trim, so the column is kept whole and not
            // pluralized.
            Assert.Equal("ExtensionKey", Navigation(service, "Parents", "ExtensionKey", one, many, hasCollapsedTable: true));

            // One-to-many is plural, one-to-one singular.
            Assert.Equal("Orders", Navigation(service, "Order", "CustomerId", one, many));
            // ZeroOrOne is treated as the singular side, so "Details" becomes "Detail".
            Assert.Equal("Detail", Navigation(service, "Details", "CustomerId", one, RelationshipMultiplicity.ZeroOrOne));

            // Many-to-one through a foreign key: the trimmed column, not singularized.
            Assert.Equal("People", Navigation(service, "Companies", "PeopleId", many, one));

            // Same-multiplicity siblings: digits trimmed from the table, not from the column.
            Assert.Equal("CustomersByCustomer2", Navigation(service, "Customer2", "Customer2Id", one, many, hasSameMultiplicitySiblings: true));
        }

        [Fact]
        public void SelfReferenceNavigationPropertyNames()
        {
            var service = Create<SqlNamingService>();

            // Self-reference with the flag true: toward Many the name gets a Child prefix and the
            // plural of the given entity name.
            Assert.Equal("ChildCategories", service.NameEntityTypeNavigationProperty("Categories", "ParentId", "Category",
                true, false, false, RelationshipMultiplicity.Many, RelationshipMultiplicity.One));
            // Toward ZeroOrOne the prefix is Parent and the entity name stays singular.
            Assert.Equal("ParentCategory", service.NameEntityTypeNavigationProperty("Categories", "ParentId", "Category",
                true, false, false, RelationshipMultiplicity.ZeroOrOne, RelationshipMultiplicity.Many));
            // A value outside the enum's members is expected to throw ApplicationException instead
            // of yielding a name.
            Assert.Throws<ApplicationException>(() => service.NameEntityTypeNavigationProperty("Categories", "ParentId", "Category",
                true, false, false, (RelationshipMultiplicity)99, RelationshipMultiplicity.Many));
        }
    }
}

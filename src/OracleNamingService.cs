/*
 * Oracle naming rules for the shared naming base: names with underscores or no lowercase letters
 * become PascalCase, foreign key columns end in "_ID", and "dbo" schema attributes are stripped
 * from the final EDMX.
 */
using System;
using System.Linq;

namespace EdmGen.Lib
{
    public class OracleNamingService :
        NamingService
    {
        private bool isAllUppercase(string s)
        {
            foreach (var c in s)
            {
                if (Char.IsLower(c)) return false;
            }
            return true;
        }

        private string ConvertToPascalCase(string s)
        {
            // Mixed-case names without an underscore, e.g. "OrderLine", are returned unchanged,
            // while "ORDERS" or "ORDER_LINE" get converted.
            if (s.IndexOf('_') == -1 && !isAllUppercase(s))
                return s;

            // Each underscore-separated piece is capitalized by the Inflector and the pieces are
            // concatenated, so a null Inflector fails here.
            return s.Split('_').Select(
                    w => this.Inflector.Capitalize(w))
                    .Aggregate(
                    (curr, next) => curr + next);
        }

        protected override string ApplyCapitalizationConvention(string s)
        {
            return ConvertToPascalCase(s);
        }

        protected override string ForeignKeyColumnIdSuffix
        {
            get { return "_ID"; }
        }

        public override string RewriteFinalEdmx(string edmx)
        {
            // Removing the "store:" form first keeps the second Replace from leaving a bare
            // "store:" prefix.
            edmx = edmx.Replace("store:Schema=\"dbo\"", "");
            edmx = edmx.Replace("Schema=\"dbo\"", "");
            return edmx;
        }
    }
}

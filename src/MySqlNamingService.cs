/*
 * MySQL naming rules for the shared naming base: snake_case or all-lowercase store names become
 * PascalCase, foreign key columns end in "_id", and "dbo" schema attributes are stripped from the
 * final EDMX.
 */
using System.Linq;

namespace EdmGen.Lib
{
    public class MySqlNamingService : NamingService
    {
        private bool isAllLowercase(string s)
        {
            foreach (var c in s)
            {
                if (char.IsUpper(c)) return false;
            }
            return true;
        }

        private string ConvertToPascalCase(string s)
        {
            // A name with no underscore that already holds an uppercase letter is kept as it is,
            // e.g. "OrderLine".
            if (s.IndexOf('_') == -1 && !isAllLowercase(s))
                return s;

            // Each underscore-separated piece goes through Inflector.Capitalize and the pieces are
            // joined with no separator, so Inflector must be set before naming starts.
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
            get { return "_id"; }
        }

        public override string RewriteFinalEdmx(string edmx)
        {
            // The "store:" form is removed first; the second Replace would otherwise leave a
            // dangling "store:" prefix behind.
            edmx = edmx.Replace("store:Schema=\"dbo\"", "");
            edmx = edmx.Replace("Schema=\"dbo\"", "");
            return edmx;
        }

    }

}

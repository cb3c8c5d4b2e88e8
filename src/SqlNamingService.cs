/*
 * SQL Server naming keeps store names unchanged and expects foreign key columns ending in "Id".
 */
namespace EdmGen.Lib
{
    public class SqlNamingService 
        : NamingService
    {
        protected override string ApplyCapitalizationConvention(string s)
        {
            return s;
        }

        protected override string ForeignKeyColumnIdSuffix
        {
            get { return "Id"; }
        }
    }
}

using System;
using System.Data.Metadata.Edm;

namespace EdmGen.Lib
{
    /// <summary>
    ///     Abstract base naming service class.
    /// </summary>
    public abstract class NamingService
    {
        // Apply the casing convention used for DB entities.
        // Eg. PascalCase is used in SQL, snake_case in Oracle.
        protected abstract string ApplyCapitalizationConvention(string s);

        /// <summary>
        /// Subclasses return the suffix that marks a foreign key column, such as "Id" or "_ID";
        /// EndsWith checks and trimming below compare against it case-sensitively.
        /// </summary>
        protected abstract string ForeignKeyColumnIdSuffix { get; }

        /// <summary>
        /// Must be assigned before any naming call that singularizes or pluralizes, or those calls
        /// throw NullReferenceException.
        /// </summary>
        private Inflector _inflector;

        public Inflector Inflector
        {
            get { return _inflector; }
            set { _inflector = value; }
        }

        public virtual string IdPropertyName
        {
            get { return "Id"; }
        }

        // Eg. dbo.Customers --> dbo.Customers
        public virtual string NameEntitySet(string storeName)
        {
            return ApplyCapitalizationConvention(storeName);
        }

        // Eg. dbo.Customers --> dbo.Customer
        public virtual string NameEntityType(string storeName)
        {
            // Casing is applied before singularizing, so the inflector always sees the converted
            // name.
            return _inflector.Singularize(ApplyCapitalizationConvention(storeName));
        }

        public virtual string NameEntityTypeKeyProperty(string storeName)
        {
            return ApplyCapitalizationConvention(storeName);
        }

        public virtual string NameEntityTypeScalarProperty(string storeName)
        {
            return ApplyCapitalizationConvention(storeName);
        }

        private string TrimForeignKeyColumnIdSuffix(string foreignKeyColumn)
        {
            // Callers check EndsWith first; with suffix "_ID", "CUSTOMER_ID" (11 chars) keeps the
            // first 8, "CUSTOMER".
            return foreignKeyColumn.Substring(0, foreignKeyColumn.Length - ForeignKeyColumnIdSuffix.Length);
        }

        // hasSameMultiplicitySiblings: Eg. Customer has both Customer1->Order and Customer2->Order relationships:
        // 
        //   CustomerB (1) --------- (*) OrderB
        //                      |
        //   CustomerB (1) ---------
        // 
        // This function would then name the navigation property pointing from OrderB to CustomerB: "CustomersBByCustomer2".
        public virtual string NameEntityTypeNavigationProperty(string storeName, string foreignKeyColumn, string entityTypeName, bool isSelfReference, bool hasCollapsedTable, bool hasSameMultiplicitySiblings, RelationshipMultiplicity toEndMultiplicity, RelationshipMultiplicity fromEndMultiplicity)
        {
            /// IsTable == true ---> COLLAPSED TABLE
            if (hasCollapsedTable)
            {
                /*  (1) CollapsedParent(*) ---- (*) CollapsedParentExtension (1) --- (*) CollapsedParentExtension2(1)
                 *                                                       
                 * 
                 *  From CollapsedParent -> CollapsedParentExtension we get:
                 *  Nav prop name in Collapsed Parent:     "CollapsedParentExtension"
                 *  Nav prop name in CollapsedParentExtension: "CollapsedParent".. Should be table name -Id or table name
                 *  
                 *  
                 *  A              (m)                    B
                 *   A ----- AId --X-> A_ID B ------ B_ID - B 
                 *    
                 *  A              (m)                     B
                 *   B ----- CDBId ----> A_ID A ------ A_ID - A 
                 *  */

                if (foreignKeyColumn.EndsWith(ForeignKeyColumnIdSuffix))
                {
                    // With suffix "Id", "ExtensionId" becomes "Extension", pluralized only when
                    // the far end is Many.
                    var tableNameExt = TrimForeignKeyColumnIdSuffix(foreignKeyColumn);

                    return toEndMultiplicity == RelationshipMultiplicity.Many
                        ? _inflector.Pluralize(tableNameExt)
                        : tableNameExt;
                }

                // A collapsed-table key without the suffix is used unchanged, with no casing or
                // inflection.
                return foreignKeyColumn;
            }
            /// Dependent <--> Principal:
            /// 
            ///   case 1-to-many   Customer (1) ---------- (*) Order 
            ///                                        |
            ///     name:                              "Orders"
            ///                                                
            ///   case 1-to-1      Customer (1) ---------- (0..1) Detail
            ///                                        |
            ///     name:                              "Detail"
            ///                                                
            ///   case many-to-1   Customer (*) ---------- (1) Partner (ex. Company)
            ///                                        |
            ///     name:             "Customers" (or "CustomersByPartnerId" if more than 1 "*"-to-1 0/1 relationships exist from Customer to Partner)   
            ///                    
            else if (!isSelfReference)
            {
                // Set only when the FK name replaced storeName; such a name is then kept as is
                // instead of singularized.
                var isFromEndMultipleAndFkEndsWithId = false;
                if (fromEndMultiplicity == RelationshipMultiplicity.Many && !string.IsNullOrEmpty(foreignKeyColumn))
                {
                    if (foreignKeyColumn.EndsWith(ForeignKeyColumnIdSuffix))
                    {
                        // The trimmed FK column name replaces the table name, so "PartnerId"
                        // yields "Partner" rather than the table's name.
                        storeName = TrimForeignKeyColumnIdSuffix(foreignKeyColumn);
                        isFromEndMultipleAndFkEndsWithId = true;
                    }
                }
                /*  (1) CDB(*) ---- (*) CDB (1)
                 *  
                 *                      (1) CDB (*) ---- (*) CDB_ID_CDB (1)
                 *                          CDB (*) -MissingId-------------- (*) CDB_ID_CDB
                 *   
                 *   (1) CDB (*) ---- (*) CDB_ID_CDB_BACK (1)
                 * */
                storeName = ApplyCapitalizationConvention(storeName);

                // The "By" form is used only for a non-Many to Many end with a non-empty FK column
                // that also has same-multiplicity siblings; every other case falls through to
                // plain plural or singular.
                if (!(fromEndMultiplicity != RelationshipMultiplicity.Many && toEndMultiplicity == RelationshipMultiplicity.Many && !string.IsNullOrEmpty(foreignKeyColumn)) || !hasSameMultiplicitySiblings)
                {
                    return (toEndMultiplicity == RelationshipMultiplicity.Many)
                        ? _inflector.Pluralize(storeName)
                        : (!isFromEndMultipleAndFkEndsWithId ? _inflector.Singularize(storeName) : storeName);
                }
                // Handle situation - There are more than one one-to-many relationships which have same 
                // sibling tables.
                // Eg. (1) CDB(*) ---|<- (*) CDB_ID_CDB ---|<- (1) CDB
                //                   |
                //     (1) CDB(*) ---<- (*) CDB_ID_CDB_BACK ->- (1) CDB
                // Sibling tables are: [FromEndTable] = CDB_ID_CDB and [ToEndTable] = CDB_ID_CDB_BACK
                storeName = storeName.TrimEnd('0', '1', '2', '3', '4', '5', '6', '7', '8', '9');
                // foreignKeyColumn is non-empty here, since the condition above returns early for
                // a null or empty column.
                if (foreignKeyColumn.EndsWith(ForeignKeyColumnIdSuffix))
                {
                    foreignKeyColumn = TrimForeignKeyColumnIdSuffix(foreignKeyColumn);
                }
                // Eg. storeName "Customer2" and FK "Customer2Id" give "CustomersByCustomer2":
                // digits are stripped from the table name but not from the FK part.
                return
                    _inflector.Pluralize(storeName) + "By" + foreignKeyColumn;
            }

            // Self reference case. 
            // One-To-Many self-reference case is most common.
            else
            {
                // Self references get a fixed prefix so the two ends of one table's relationship
                // get different names, eg. "ChildCategories" and "ParentCategory".
                switch (toEndMultiplicity)
                {
                    case RelationshipMultiplicity.Many:
                        return "Child" + _inflector.Pluralize(entityTypeName);
                    case RelationshipMultiplicity.ZeroOrOne:
                    case RelationshipMultiplicity.One:
                        return "Parent" + _inflector.Singularize(entityTypeName);
                    default:
                        throw new ApplicationException("Unknown relationship multiplicity");
                }
            }
        }

        public virtual string NameAssociationSet(string storeName)
        {
            return ApplyCapitalizationConvention(storeName);
        }

        public virtual string NameAssociationSetRole(string storeName)
        {
            return ApplyCapitalizationConvention(storeName);
        }

        public virtual string NameAssociationType(string storeName)
        {
            return ApplyCapitalizationConvention(storeName);
        }

        public virtual string NameAssociationTypeRole(string storeName, RelationshipMultiplicity multiplicity)
        {
            return ApplyCapitalizationConvention(storeName);
        }

        // Give naming services a chance to mangle the final EDMX after most
        // generation work has been done. Oracle naming service uses this to
        // clean up the "dbo" schema attributes.
        public virtual string RewriteFinalEdmx(string edmx)
        {
            // The base class leaves the EDMX text unchanged.
            return edmx;
        }
    }
}

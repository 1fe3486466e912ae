/*
 * Checks that the processor's product and product group steps carry ERP rows from a database
 * server into a shop service, with each test starting both servers inside its own TestRun. It also
 * checks that a cache clearing call reaches the shop. Parallel runs are turned off for the
 * assembly because each TestRun changes the process's current directory and log4net configuration,
 * and its servers listen on fixed loopback ports, so two runs at once would clash.
 */
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace CalveRix.Erp.Processor.Tests
{
    using System.IO;
    using System.Linq;
    using System.ServiceModel;
    using Xunit;

    /// <summary>
    /// Steps 1, 2 and 5: ERP data from the SQL Server stand-in reaches the shop stand-in.
    /// </summary>
    public class SyncTests
    {
        /// <summary>
        /// ERP rows shared by two tests. ArticleDescription columns map by position: the third
        /// value becomes Description, the fourth Title and the fifth ShortDescription, as the
        /// expected rows show.
        /// </summary>
        private const string Products = @"
            INSERT INTO Article VALUES (1001, 'GLOVE-01'), (1002, 'SHOE-02');
            INSERT INTO ArticleGroupArticle VALUES (20, 1002), (10, 1001);
            INSERT INTO ArticleComposition VALUES (1001, 'Leather'), (1002, 'Rubber');
            INSERT INTO ArticleDescription VALUES (1001, 'd', 'Arbeitshandschuh, Größe 10', 'Handschuh', 'Leder'),
                (1002, 'f', 'Chaussure', 'Sécurité', NULL);
            INSERT INTO ArticleSize VALUES (1001, '10'), (1002, '42');
            INSERT INTO ArticleNorm VALUES (1001, 'e', 'EN 388'), (1002, 'n', 'EN 20345');
            INSERT INTO ArticleScope VALUES (1001, 'n', 'Bouw'), (1002, 'd', 'Bau');";

        [Fact]
        public void ProductGroupsReachTheShop()
        {
            using (TestRun run = new TestRun())
            {
                run.StartSqlServer(@"
                    INSERT INTO ArticleGroup VALUES (10), (20);
                    INSERT INTO ArticleGroupDescription VALUES (10, 'n', 'Handschoenen'), (20, 'E', 'Shoes');");
                run.StartShop();

                run.Processor.ProcessProductGroups();

                Assert.Equal(new[] { "10", "20" }, run.ShopRows("Productgroup", "ProductgroupCode"));
                // Lower case n and upper case E become NL and EN, and the Description member
                // arrives as an empty string, not as nil.
                Assert.Equal(
                    new[] { "10|NL|Handschoenen|", "20|EN|Shoes|" },
                    run.ShopRows("ProductgroupDescription", "ProductgroupCode", "LanguageCode", "Title", "Description"));
            }
        }

        [Fact]
        public void ProductsReachTheShop()
        {
            using (TestRun run = new TestRun())
            {
                run.StartSqlServer(Products);
                run.StartShop();

                run.Processor.ProcessProducts();

                Assert.Equal(new[] { "1001|GLOVE-01", "1002|SHOE-02" }, run.ShopRows("Product", "ProductCode", "DefaultTitle"));
                // Sequence counts from 0 in the order of the inserted group links, so group 20's
                // link, inserted first, gets 0.
                Assert.Equal(
                    new[] { "20|1002|0", "10|1001|1" },
                    run.ShopRows("ProductgroupProduct", "ProductgroupCode", "ProductCode", "Sequence"));
                // The NULL short description of 1002 is sent as nil, which ShopRows shows as null.
                Assert.Equal(
                    new[] { "1001|DE|Handschuh|Leder|Arbeitshandschuh, Größe 10", "1002|FR|Sécurité|null|Chaussure" },
                    run.ShopRows("ProductDescription", "ProductCode", "LanguageCode", "Title", "ShortDescription", "Description"));
                // Composition and size carry no language, so they become Propertyvalue rows with
                // EntityType 0 and the text in ShorttextValue; norm and scope carry a language and
                // become PropertyvalueDescription rows.
                Assert.Equal(
                    new[] { "COMPOSITION|1001|0|Leather", "COMPOSITION|1002|0|Rubber", "SIZE|1001|0|10", "SIZE|1002|0|42" },
                    run.ShopRows("Propertyvalue", "PropertyCode", "EntityCode", "EntityType", "ShorttextValue"));
                Assert.Equal(
                    new[] { "NORM|1001|EN|EN 388", "NORM|1002|NL|EN 20345", "SCOPE|1001|NL|Bouw", "SCOPE|1002|DE|Bau" },
                    run.ShopRows("PropertyvalueDescription", "PropertyCode", "EntityCode", "LanguageCode", "ShorttextValue"));
            }
        }

        [Fact]
        public void LanguageCodesNullIdsAndEmptySets()
        {
            using (TestRun run = new TestRun())
            {
                run.StartSqlServer(@"
                    INSERT INTO Article VALUES (NULL, 'NO-ID'), (7, 'SEVEN');
                    INSERT INTO ArticleDescription VALUES (7, 'N', 'a', 't', 's'), (7, 'D', 'b', 't', 's'), (7, 'e', 'c', 't', 's'),
                        (7, 'F', 'd', 't', 's'), (7, 'PL', 'e', 't', 's'), (7, 'x', 'f', 't', 's');");
                run.StartShop();

                run.Processor.ProcessProducts();

                // An article with a NULL id is sent with the code 0.
                Assert.Equal(new[] { "0|NO-ID", "7|SEVEN" }, run.ShopRows("Product", "ProductCode", "DefaultTitle"));
                // The single letters n, d, e and f, in either case, map to NL, DE, EN and FR; any
                // other code, such as PL or x, passes unchanged.
                Assert.Equal(
                    new[] { "NL|a", "DE|b", "EN|c", "FR|d", "PL|e", "x|f" },
                    run.ShopRows("ProductDescription", "LanguageCode", "Description"));
                // The data has no group links and no properties, so those three tables leave no
                // file in the shop's folder.
                Assert.False(File.Exists("shop/webshop-1/ProductgroupProduct.xml"));
                Assert.False(File.Exists("shop/webshop-1/Propertyvalue.xml"));
                Assert.False(File.Exists("shop/webshop-1/PropertyvalueDescription.xml"));
            }
        }

        [Fact]
        public void FailedSyncCallsAreLoggedAndTheRunGoesOn()
        {
            using (TestRun run = new TestRun())
            {
                run.StartSqlServer(Products);

                // The shop is down: every one of the seven calls fails, each is logged.
                run.Processor.ProcessProducts();
                // Seven is one error per SyncInClient operation, each logged through EmailLogger,
                // and ProcessProducts still returns.
                Assert.Equal(7, run.Errors("EmailLogger").Length);

                // The shop answers each call with a fault, as it can't store its tables.
                Directory.CreateDirectory("shop");
                // A plain file takes the path of the webshop-1 folder, so the shop can't create
                // it.
                File.WriteAllText("shop/webshop-1", string.Empty);
                run.StartShop();
                run.Processor.ProcessProducts();
                object[] errors = run.Errors("EmailLogger");
                Assert.Equal(14, errors.Length);
                // The second round's errors are logged as the FaultException objects themselves,
                // not as message text.
                Assert.All(errors.Skip(7), error => Assert.IsType<FaultException>(error));
            }
        }

        [Fact]
        public void ClearCacheIsRecordedByTheShop()
        {
            using (TestRun run = new TestRun())
            {
                // With the shop down the error is swallowed.
                run.Processor.ProcessClearCache();

                run.StartShop();
                run.Processor.ProcessClearCache();

                // Exactly one line shows that the call made while the shop was down left no
                // record.
                Assert.Single(File.ReadAllLines("shop/clearcache.log"));
            }
        }
    }
}

/*
 * Runs DF.uspArticle_Get and returns its open reader; closing that reader also closes the
 * connection it uses.
 */
namespace CalveRix.Erp.Processor.Dal
{
    using System.Data;
    using CalveRix.Erp.Processor.Dal;
    
	class Product
    {
        internal IDataReader Get()
        {
            using (Storedprocedure sp = new Storedprocedure("DF.uspArticle_Get"))
            {
                return sp.ExecuteReader();
            }
        }
    }
}

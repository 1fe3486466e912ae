/*
 * A typed list of Productgroup items that adds nothing to BaseList.
 */
namespace CalveRix.Erp.Processor.Domain
{
    using CalveRix.Erp.Processor.Domain;

    class ProductgroupList : BaseList<Productgroup >
    {
    }
}

/*
 * A typed list of PropertyDescription items that adds nothing to BaseList.
 */
namespace CalveRix.Erp.Processor.Domain
{
    using CalveRix.Erp.Processor.Domain;

    class PropertyDescriptionList : BaseList<PropertyDescription >
    {
    }
}

/*
 * A List<T> with no added members, from which the domain collection types derive.
 */
namespace CalveRix.Erp.Processor.Domain
{
    using System.Collections.Generic;

    class BaseList<T> : List<T>
    {
    }
}

/*
 * Exposes a settable List of T under the name DataList.
 */
using System.Collections.Generic;

namespace GartaTro.Models
{
    public interface IResponseListMapper<T>
    {
        List<T> DataList { get; set; }
    }
}

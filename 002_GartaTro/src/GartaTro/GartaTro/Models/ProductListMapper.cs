/*
 * Maps the JSON key "ProductList" onto DataList for IResponseListMapper.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace GartaTro.Models
{
    public class ProductListMapper : IResponseListMapper<Product>
    {
        [JsonProperty("ProductList")]
        public List<Product> DataList { get; set; }
    }
}

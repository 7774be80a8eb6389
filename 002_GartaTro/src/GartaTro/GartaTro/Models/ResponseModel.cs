/*
 * Generic result wrapper: the data, a success flag, two messages and an IsCached flag.
 */
namespace GartaTro.Models
{
    public class ResponseModel<T>
    {
        public T Data { get; set; }

        public bool IsSuccess { get; set; }

        public string ReturnMessage { get; set; }

        public string ErrorMessage { get; set; }

        public bool IsCached { get; set; }
    }
}

/*
 * Wraps a string as its own type that converts implicitly to and from string, with no validation.
 */
namespace SyriRex.Models
{
    public class BackendBaseUri
    {
        private readonly string _value;

        public BackendBaseUri(string value)
        {
            _value = value;
        }

        /// <summary>
        /// Reads d's field directly, so converting a null instance throws a NullReferenceException.
        /// </summary>
        public static implicit operator string(BackendBaseUri d) => d._value;
        public static implicit operator BackendBaseUri(string d) => new BackendBaseUri(d);
        public override string ToString() => _value;
    }
}

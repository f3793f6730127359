using System;

namespace obveza.Crypto
{
    /// <summary>
    /// Reads a credential only when Get is asked for, so a value changed in the configuration is
    /// picked up by the next connection.
    /// </summary>
    public class GetPropertyWrapper
    {
        private readonly Func<string> _getter;

        public GetPropertyWrapper(Func<string> getter)
        {
            _getter = getter;
        }

        public string Get => _getter();
    }

    /// <summary>
    /// A stored credential of the configuration with its getter and setter; IsPassword tells a
    /// password from a user name.
    /// </summary>
    public class PropertyWrapper : GetPropertyWrapper
    {
        private readonly Action<string> _setter;

        public PropertyWrapper(Action<string> setter, Func<string> getter, bool isPassword) : base(getter)
        {
            _setter = setter;
            IsPassword = isPassword;
        }

        public bool IsPassword { get; }

        public void Set(string value)
        {
            _setter(value);
        }
    }
}

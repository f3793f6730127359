namespace obveza.Transport.Http
{
    /// <summary>
    /// What a check of the SVK HTTP server needs: the receive address, its "host:port", the
    /// timeout in seconds and the application login as typed.
    /// </summary>
    public class HttpCheckParameters
    {
        public string Url { get; set; }

        public string Host { get; set; }

        public int Timeout { get; set; }

        public string Login { get; set; }

        public string Password { get; set; }
    }
}

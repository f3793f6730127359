using obveza.Transport.Http;

namespace obveza.Transport
{
    /// <summary>
    /// Приёмка из СВК по HTTP. Прямое чтение: as SvkMqInput, over an SvkHttpReader.
    /// </summary>
    public class SvkHttpInput : SvkMqInput
    {
        protected override string ProtocolName {
            get { return "http"; }
        }

        public SvkHttpInput(string uri, GateParameters gate_parameters, SvkHttpReader reader) :
            base(uri, gate_parameters, reader) { }

        public override void Close()
        {
            base.Close();
            (Reader as SvkHttpReader)?.Close();
        }
    }

    /// <summary>
    /// Приёмка из СВК по HTTP. Буферизация: as BufferedSvkMqInput, over an SvkHttpReader.
    /// </summary>
    public class BufferedSvkHttpInput : BufferedSvkMqInput
    {
        private readonly SvkHttpReader _httpReader;

        public BufferedSvkHttpInput(string uri, GateParameters gate_parameters, SvkHttpReader reader) :
            base(uri, gate_parameters, reader) { _httpReader = reader; }

        public override void Close()
        {
            base.Close();
            _httpReader.Close();
        }
    }

    /// <summary>
    /// Выгрузка в СВК по HTTP: as SvkMqOutput, over an SvkHttpWriter.
    /// </summary>
    public class SvkHttpOutput : SvkMqOutput
    {
        private readonly SvkHttpWriter _httpWriter;

        public SvkHttpOutput(string uri, GateParameters gate_parameters, SvkHttpWriter writer) :
            base(uri, gate_parameters, writer) { _httpWriter = writer; }

        public override void Close()
        {
            base.Close();
            _httpWriter.Close();
        }
    }
}

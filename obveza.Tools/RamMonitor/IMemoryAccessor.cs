namespace obveza.Tools.RamMonitor
{
    /// <summary> Общие сведения об используемой памяти. </summary>
    public interface IMemoryAccessor
    {
        /// <summary>Общий объем памяти в байтах.</summary>
        ulong Total { get; }

        /// <summary>Объем доступной памяти в байтах.</summary>
        ulong Available { get; }
    }
}

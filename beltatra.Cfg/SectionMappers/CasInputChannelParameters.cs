/*
 * Reads and writes the input-channel options of any section. The caller supplies the section name
 * and the three option keys instead of fixing them in the class, so one class serves sections
 * whose keys differ.
 */
using beltatra.Cfg.ConfigReaders;

namespace beltatra.Cfg.SectionMappers
{
	public sealed class CasInputChannelParameters : SectionMapperBase, ICasInputChannelParameters
	{
		private readonly string _inFilePath;
		private readonly string _inAmqpQueue;
		private readonly string _isInEnabled;

		public override string SectionName { get; }

		/// <inheritdoc />
		public string? In
		{
			get => GetOption(_inFilePath);
			set => SetOption(_inFilePath, value);
		}

		/// <inheritdoc />
		public string? InAmqp
		{
			get => GetOption(_inAmqpQueue);
			set => SetOption(_inAmqpQueue, value);
		}

		/// <inheritdoc />
		public bool InEnabled
		{
			get => GetTrueForOne(_isInEnabled);
			set => SetBooleanOption(_isInEnabled, value);
		}

		/// <summary>
		/// The keys are kept exactly as passed, and the properties look options up under these
		/// strings.
		/// </summary>
		public CasInputChannelParameters(BeltatraCfgData configReader, string sectionName, string inFilePath, string inAmqpQueue, string isInEnabled) 
			: base(configReader)
		{
			_inFilePath = inFilePath;
			_inAmqpQueue = inAmqpQueue;
			_isInEnabled = isInEnabled;
			SectionName = sectionName;
		}
	}
}

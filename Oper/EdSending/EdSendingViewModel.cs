/*
 * Pages through the fragments of a listed report for a sending preview and can build a signed
 * envelope for a message. EdSendingViewModel keeps the current fragment, exposes its lines and
 * navigation flags, and raises OnFragmentChanged on each accepted page change. No fragment is
 * current until FirstFragment or another navigation call sets one. SigEnvelopeProducer reads the
 * message data, creates and saves the envelope, logs both steps and returns a report page for it;
 * PrepareSigEnvelope sends its failures to OnError.
 */
using System;
using System.IO;
using obveza.Tools;
using beltatra.Common.Tools;

namespace beltatra.Oper.EdSending
{
  public interface ISigEnvelopeProducer
  {
    string ActionTitle { get; }
    ListedReport Prepare();
  }
  public class EdSendingViewModel
  {
    private readonly ISigEnvelopeProducer _sigEnvelopeProducer;
    private readonly ListedReport _report;

    private ListedReportFragment _currentFragment;
    private int _currentFragmentIndex;

    /// <summary>
    /// Latches to true once the last fragment has been shown and is never reset.
    /// </summary>
    internal bool IsLastPageShown { get; private set; }
    // ReSharper disable once MemberCanBePrivate.Global -- интерфейс производственного класса
    internal event Action OnFragmentChanged;
    internal event Action<string, string> OnError;

    // ReSharper disable once MemberCanBePrivate.Global -- интерфейс производственного класса
    internal int CurrentFragmentIndex
    {
      get => _currentFragmentIndex;
      private set
      {
        // Out-of-range values are dropped silently and raise no event, so PrevFragment at index 0
        // and NextFragment on the last page do nothing; with zero fragments every set is dropped.
        if ((value < 0) || (value >= this.FragmentsCount)) return;

        _currentFragmentIndex = value;
        _currentFragment = (this.FragmentsCount == 0)
                             ? null
                             : _report.Fragments[_currentFragmentIndex];

        if (!IsLastPageShown)
        {
          // With 3 fragments, reaching index 2 sets the flag, and moving back to 0 leaves it true.
          IsLastPageShown = (this.FragmentsCount != 0) && (_currentFragmentIndex == this.FragmentsCount - 1);
        }

        // Fires even when the index is set to the one already current.
        OnFragmentChanged?.Invoke();
      }
    }

    internal string LongestLine => _currentFragment != null
                                   ? _currentFragment.LongestLine
                                   : string.Empty;

    internal int LinesCount => _currentFragment != null
                               ? _currentFragment.Lines.Count
                               : 0;

    internal int FragmentsCount { get; }

    internal bool CanGoToPrevPage => CurrentFragmentIndex != 0;
    internal bool CanGoToNextPage => CurrentFragmentIndex < FragmentsCount - 1;

    internal bool IsNavigationEnabled => FragmentsCount > 1;
    /// <summary>
    /// True when constructed without a producer; PrepareSigEnvelope then returns null.
    /// </summary>
    internal bool IsSigEnvelope => _sigEnvelopeProducer == null;

    public EdSendingViewModel(ListedReport report, ISigEnvelopeProducer sigEnvelopeProducer = null)
    {
      _sigEnvelopeProducer = sigEnvelopeProducer;
      _report = report;
      FragmentsCount = _report.Fragments.Count;
    }

    internal void FirstFragment()
    {
      CurrentFragmentIndex = 0;
    }

    internal void PrevFragment()
    {
      CurrentFragmentIndex--;
    }

    internal void NextFragment()
    {
      CurrentFragmentIndex++;
    }

    internal void LastFragment()
    {
      CurrentFragmentIndex = this.FragmentsCount - 1;
    }

    /// <summary>
    /// Получить извещение
    /// </summary>
    internal ListedReport PrepareSigEnvelope()
    {
      try
      {
        // An exception from Prepare is passed to OnError with the producer's title and the
        // exception message, and null is returned.
        return _sigEnvelopeProducer?.Prepare();
      }
      catch (Exception ex)
      {
        OnError?.Invoke(_sigEnvelopeProducer.ActionTitle, ex.Message);
        return null;
      }
    }

    internal string Line(int index)
    {
      // No bounds check is made, so index must be below LinesCount.
      if (_currentFragment != null)
      {
        return _currentFragment.Lines[index];
      }

      return string.Empty;
    }

    /// <returns>false в случае некорректного номера</returns>
    internal bool TrySetFragment(string indexString)
    {
      // The number is zero-based: with 3 fragments, "2" selects the last one, while "3", "-1" or
      // "abc" return false and leave the page unchanged.
      if (string.IsNullOrEmpty(indexString)) return false;

      if (!int.TryParse(indexString, out var index)) return false;
      if ((index < 0) || (index >= this.FragmentsCount))
      {
        return false;
      }

      CurrentFragmentIndex = index;
      return true;
    }
  }

  public class SigEnvelopeProducer : ISigEnvelopeProducer
  {
    private readonly Stream _dataStream;
    private readonly string _messageFilename;
    private readonly string _outputFilename;

    /// <summary>
    /// Fills a new report through a writer, with EdSendingController writing the generated page for
    /// the file name and the sender certificate.
    /// </summary>
    private static ListedReport MakeKaReportPage(string messageFilename, obveza.Sign.CertInfo senderCerificateInfo)
    {
      var kaReport = new ListedReport();
      var kaReportWriter = new ListedReportWriter(kaReport);

      EdSendingController.MakeKaGeneratedReportPage(messageFilename, senderCerificateInfo, kaReportWriter);

      return kaReport;
    }

    public obveza.Ufebs.Envelope.SigEnvelope MessageEnvelope { get; private set; }
    public string ActionTitle { get; }

    public SigEnvelopeProducer(Stream dataStream, string edNo, string messageFilename, string outputFilename)
    {
      ActionTitle = string.Format(Properties.Resources.ofMessProcessingCaption, edNo);
      _dataStream = dataStream;
      _messageFilename = messageFilename;
      _outputFilename = outputFilename;
    }

    public ListedReport Prepare()
    {
      // Прочитать файл
      var dataLength = (int)_dataStream.Length;
      // Reads the stream in one Read call and throws when fewer bytes come back than its Length.
      var data = new byte[dataLength];
      if (_dataStream.Read(data, 0, dataLength) != dataLength)
      {
        throw new ObvezaException(Properties.Resources.FailedToReadMessageData);
      }

      // Создать подписанный электронный конверт
      MessageEnvelope = Gate.Utils.MakeSigEnvelope(data);
      // Built with the current user's certificate information; its first fragment is then logged
      // with the file name.
      var report = MakeKaReportPage(_messageFilename, obveza.Sign.ObvezaSign.Sign.UserCertInfo);

      var reports = report.Fragments[0];
      obveza.Logs.ObvezaLog.PrintFileName(obveza.Logs.LogMsgTypes.Info, ActionTitle, _messageFilename, reports.ToString());
      
      // Сохранить ЭК
      using (var outStream = new FileStream(_outputFilename, FileMode.Create))
      {
        // FileMode.Create overwrites an existing output file; the envelope is saved only after the
        // report has been built and logged.
        MessageEnvelope.Save(outStream);
      }

      obveza.Logs.ObvezaLog.Print(obveza.Logs.LogMsgTypes.Info, ActionTitle, string.Format(Properties.Resources.CreateSigEnvelope, _messageFilename));

      return report;
    }
  }
}

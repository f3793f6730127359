using System;

namespace beltatra.Oper
{
  /// <summary>
  /// Обертка для формы класса Oper
  /// </summary>
  public interface IOperForm
  {
    /// <summary>
    /// Установка ОД в дату date в форме Oper
    /// </summary>
    void SetOperationalDay(string date);

    /// <summary>
    /// Событие запуска формы Oper
    /// </summary>
    event EventHandler OperFormLoad;
  }
}

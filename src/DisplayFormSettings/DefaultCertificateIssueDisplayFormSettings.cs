namespace IS.GTNExpert.BLL.Certificate.DisplayFormSettings
{
	public class DefaultCertificateIssueDisplayFormSettings
	{
		/// <summary>
		/// Блокировать ввод основания выдачи удостоверения
		/// </summary>
		public bool IsDisableReasonInput { get; protected set; }

		public bool IsPrintStatementCertificate3 { get; protected set; }

		/// <summary>
		/// Печатать итоговое заявление
		/// </summary>
		public bool IsPrintFinalStatement { get; protected set; }

		public bool IsSmevQuestionDeprivationInfo { get; protected set; }

		public DefaultCertificateIssueDisplayFormSettings()
		{
			SetDisplaySettings();
		}
		/// <summary>
		/// Called from the base constructor, so an override runs before any subclass constructor
		/// body; overrides must rely on no subclass fields.
		/// </summary>
		protected virtual void SetDisplaySettings()
		{
			IsPrintStatementCertificate3 = IsSmevQuestionDeprivationInfo = IsPrintFinalStatement = true;
		}
	}

	/// <summary>
	/// Locks the issue reason and turns off both printouts and the deprivation-info request.
	/// </summary>
	public sealed class MoscowCertificateIssueDisplayFormSettings : DefaultCertificateIssueDisplayFormSettings
	{
		protected override void SetDisplaySettings()
		{
			IsDisableReasonInput = true;
			IsPrintStatementCertificate3 = IsSmevQuestionDeprivationInfo = IsPrintFinalStatement = false;
		}
	}
}

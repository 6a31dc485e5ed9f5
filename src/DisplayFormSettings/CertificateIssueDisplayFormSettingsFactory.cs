/*
 * Chooses the display settings for the certificate issue form by region code. Code 77 gives the
 * Moscow settings, and any other code, including the default 0, gives the defaults. Failures are
 * rethrown with a form-specific message plus the full inner message.
 */
using IS.GTNExpert.Platform.Common;

namespace IS.GTNExpert.BLL.Certificate.DisplayFormSettings
{
	public static class CertificateIssueDisplayFormSettingsFactory
	{
		public static DefaultCertificateIssueDisplayFormSettings GetDisplayFormSettings(byte regionCode = 0)
		{
			try
			{
				switch (regionCode)
				{
					case 77:
					{
						return new MoscowCertificateIssueDisplayFormSettings();
					}
					default:
						return new DefaultCertificateIssueDisplayFormSettings();
				}
			}
			catch (System.Exception ex)
			{
				throw new System.Exception("Ошибка получения настроек отобрадения для формы \"Выдача удостоверения\"." + System.Environment.NewLine + ExceptionHelper.GetFullMessage(ex));
			}
		}
	}
}

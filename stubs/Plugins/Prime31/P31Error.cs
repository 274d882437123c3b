// Stand-in for the Prime31 plug-ins (Prime31): P31Error, the error that their failure events carry.
namespace Prime31
{
	public class P31Error
	{
		public string message;
		public string domain;
		public int code;

		public P31Error(string domain, int code, string message)
		{
			this.domain = domain;
			this.code = code;
			this.message = message;
		}

		public override string ToString()
		{
			return string.Format("[P31Error] {0} (domain: {1}, code: {2})", message, domain, code);
		}
	}
}

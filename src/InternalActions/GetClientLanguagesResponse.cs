/*
 * Reply with a client's source and target languages as bare integer ids. Both arrays stay null
 * until set.
 */
namespace GARRETEC.API.InternalActions
{
    public class GetClientLanguagesResponse : BaseResponse
    {
        private int[] sourceLanguages;
        private int[] targetLanguages;

        public int[] SourceLanguages
        {
            get { return sourceLanguages; }
            set { sourceLanguages = value; }
        }

        public int[] TargetLanguages
        {
            get { return targetLanguages; }
            set { targetLanguages = value; }
        }
    }
}

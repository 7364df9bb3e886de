using System;

namespace SelbeTro.Common.Repository.File
{
    /// <summary>
    /// 时间属性注入器: puts the current date, in the format the parameter string gives, into the file
    /// name (Sheet) before its extension, so each day's data goes to a file of its own.
    /// </summary>
    public class FileRepositoryAttributeDateInject : IRepositoryAttributeInject
    {
        public const string TYPE = "FileDate";
        public const string DEFAULT_FORMAT = "yyyyMMdd";

        private string _paras;

        public FileRepositoryAttributeDateInject(string paras)
        {
            _paras = paras;
        }

        public string Type
        {
            get { return TYPE; }
        }

        public string ParaString
        {
            get { return string.IsNullOrEmpty(_paras) ? DEFAULT_FORMAT : _paras; }
        }

        public bool DoesAffectOn(RepositoryProfile profile)
        {
            return !string.IsNullOrEmpty(profile.RawSheet);
        }

        public string InjectAttributeAgainstContainer(RepositoryProfile profile)
        {
            return profile.RawContainer;
        }

        public string InjectAttributeAgainstSheet(RepositoryProfile profile)
        {
            string sheet = profile.RawSheet;
            return System.IO.Path.GetFileNameWithoutExtension(sheet) + DateTime.Now.ToString(ParaString) + System.IO.Path.GetExtension(sheet);
        }
    }
}

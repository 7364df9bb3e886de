using System;

namespace SelbeTro.WebDataExtract.TextRefine
{
    /// <summary>
    ///     텍스트 정제에 실패했을 때 발생하는 예외입니다.
    /// </summary>
    public class TextRefineFailedException : ApplicationException
    {
        /// <summary>
        ///     TextRefineFailedException 클래스의 인스턴스를 초기화합니다.
        /// </summary>
        /// <param name="refiner">사용한 텍스트 정제기</param>
        /// <param name="message">기술 텍스트</param>
        public TextRefineFailedException(ITextRefine refiner, string message) : this(refiner, message, null)
        {
        }

        /// <summary>
        ///     TextRefineFailedException 클래스의 인스턴스를 초기화합니다.
        /// </summary>
        /// <param name="refiner">사용한 텍스트 정제기</param>
        /// <param name="message">기술 텍스트</param>
        /// <param name="e">예외를 발생시킨 내부의 예외 참조</param>
        public TextRefineFailedException(ITextRefine refiner, string message, Exception e)
            : base(
                "Web data extracted from " +
                (refiner != null ? refiner.Name : "<null>") + " : " + message, e)
        {
        }
    }
}

using System;

namespace SelbeTro.WebDataExtract.UI.Win
{
    /// <summary>
    ///     <see cref="WebDataExtract.UI.Win.TargetColumnsEditCtrl" />에서 <see cref="DataType" />이 변경 될 때 발생하는 이벤트에 대한 정보를 제공합니다.
    /// </summary>
    public class TargetColumnDataTypeChangedEventArgs
    {
        private readonly Type _type;


        /// <summary>
        ///     <see cref="WebDataExtract.UI.Win.TargetColumnsEditCtrl" />에서 <see cref="DataType">DataType</see>이 변경 될 때 발생하는 이벤트에 대한 정보를 제공하기 위해
        ///     <see cref="TargetColumnDataTypeChangedEventArgs" /> 클래스의 새 인스턴스를 초기화합니다.
        /// </summary>
        /// <param name="type">새 데이터 유형</param>
        public TargetColumnDataTypeChangedEventArgs(Type type)
        {
            // The new column type is stored exactly as given, including null, and never changes
            // afterwards.
            _type = type;
        }

        /// <summary>
        ///     새 데이터 유형.
        /// </summary>
        public Type Type
        {
            get { return _type; }
        }
    }
}

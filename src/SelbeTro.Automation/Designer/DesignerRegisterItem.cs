using System;

namespace SelbeTro.Automation.Designer
{
    /// <summary>
    /// Pairs an action type with the designer control that creates it, and the helper type the
    /// designer is linked to, if any.
    /// </summary>
    public class DesignerRegisterItem
    {
        private Type _actionType;
        private Type _designerType;
        private Type _helperType;

        public DesignerRegisterItem(Type actionType, Type designerType) : this(actionType, designerType, null)
        {
        }

        public DesignerRegisterItem(Type actionType, Type designerType, Type helperType)
        {
            _actionType = actionType;
            _designerType = designerType;
            _helperType = helperType;
        }

        public Type ActionType { get { return _actionType; } }

        public Type DesignerType { get { return _designerType; } }

        public Type HelperType { get { return _helperType; } }

        public bool HasHelper { get { return _helperType != null; } }
    }
}

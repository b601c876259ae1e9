/*
 * Describes one button shortcut: an integer ID, the button function it triggers, and a list of
 * collection views. Both constructors start that list empty, though the public setter can later
 * replace it.
 */
using Common.Collections;
using System.Collections.Generic;

namespace Plugins.Pendant.Models {
    public class XInputButtonShortcutEntity {
        private int _id;
        private List<CollectionViewEntity> _collectionViews;
        private ButtonFunction _function;

        public int ID {
            get { return _id; }
            set { _id = value; }
        }

        public List<CollectionViewEntity> CollectionViews {
            get { return _collectionViews; }
            set { _collectionViews = value; }
        }

        public ButtonFunction Function {
            get { return _function; }
            set { _function = value; }
        }

        public XInputButtonShortcutEntity() {
            _function = new ButtonFunction();
            _collectionViews = new List<CollectionViewEntity>();
        }

        /// <summary>
        /// Stores the given function as passed, even null, whereas the parameterless constructor
        /// creates a new ButtonFunction.
        /// </summary>
        public XInputButtonShortcutEntity(ButtonFunction function) {
            _function = function;
            _collectionViews = new List<CollectionViewEntity>();
        }
    }
}

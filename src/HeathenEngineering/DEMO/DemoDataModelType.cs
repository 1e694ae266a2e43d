using System;
using UnityEngine;

namespace HeathenEngineering.DEMO
{
    /// <summary>
    /// Possibly the simplest example you can get.
    /// Defines a pair of key data elements for demo purposes.
    /// </summary>
    [Serializable]
    [Obsolete("This script is for demonstration purposes ONLY")]
    public struct DemoDataModelType
    {
        /// <summary>
        /// Demo string value, not used in accual projects should likley be refactored out by the implementor
        /// </summary>
        public string stringData;
        /// <summary>
        /// Demo int value, not used in actual projects should likley be refactored out by the implementor
        /// </summary>
        public int intData;
        /// <summary>
        /// Demo boolean value, not used in actual projects should likley be refactored out by this implementor
        /// </summary>
        public bool boolData;

    }
}

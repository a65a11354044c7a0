using System;
using System.Collections.Generic;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Browsing
{
    partial class LeavesToBranchesBrowseable
    {
        /// <summary>
        /// Initializes a new instance with no types to transform yet.
        /// </summary>
        /// <param name="baseBrowseable">The base browseable.</param>
        /// <param name="keepOriginalLeaves">Whether the transformed leaves are also kept as leaves.</param>
        /// <param name="cacheBase">Whether the base browseable is wrapped in a <see cref="CachedBrowseable"/>.</param>
        public LeavesToBranchesBrowseable([NotNull] IBrowseable baseBrowseable, bool keepOriginalLeaves, bool cacheBase)
            : base(cacheBase ? new CachedBrowseable(baseBrowseable) : baseBrowseable)
        {
            _types = new HashSet<Type>();
            KeepOriginalLeaves = keepOriginalLeaves;
        }
    }
}

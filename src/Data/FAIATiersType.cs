/*
 * Defines three numbered kinds, 0 to 2, with ttNone as zero.
 */
using FAIAObjects.Common;

namespace FAIAObjects.Data
{
    enum FAIATiersType
    {
        ttNone = 0,
        ttClient = 1,
        ttFournisseur = 2
    }
}

// Stand in for GameSparks and Unity IAP, imported and unused.
namespace GameSparks.Core { }
namespace UnityEngine.Purchasing { }

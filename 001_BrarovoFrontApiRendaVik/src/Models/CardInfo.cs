using System.Linq;
using Brarovo.Front.Api.RendaVik.Extension;
using Newtonsoft.Json;

namespace Brarovo.Front.Api.RendaVik.Models
{
    /// <summary>
    /// Информация о транзакциях оплат произведенных с помощью выбранной системы оплаты.
    /// </summary>
    internal struct CardInfo
    {
        /// <summary>
        /// Имя карты.
        /// </summary>
        [JsonProperty]
        internal string CardName { get; private set; }

        /// <summary>
        /// Общая сумма оплат, произведенных выбранной системой оплаты.
        /// </summary>
        [JsonProperty]
        internal decimal Total { get; private set; }

        /// <summary>
        /// Создает экземпляр <see cref="CardInfo"/>.
        /// </summary>
        /// <param name="groupBy">Транзакции группы сгруппированные по полю cardname.</param>
        /// <returns>Информация о транзакциях оплат произведенных с помощью выбранной системы оплаты.</returns>
        internal static CardInfo Create(IGrouping<string, PB_PAYAPP_TRXEND> groupBy)
        {
            // Groups made by GroupBy always have at least one item, and Sum over an empty sequence
            // would give 0. Each amount goes through ToMoneyDecimal before it is added.
            return new CardInfo
            {
                CardName = groupBy.Key,
                Total = groupBy.Sum(transaction => transaction.amount.ToMoneyDecimal())
            };
        }
    }
}

/*
 * Chooses the formatter for a client: a MultiPayloadFormatter built from the client's MultiPayload
 * settings when that feature is present and activated, otherwise a SinglePayloadFormatter. A null
 * Features or MultiPayload counts as not activated.
 */
using System;

namespace TalriZo.Network.Payload
{
    public class PayloadFormatterFactory : IPayloadFormatterFactory
    {
        public PayloadFormatter Create(ClientConfig config)
        {
            if (config == null)
                throw new ArgumentNullException(nameof(config));

            var multiPayload = config.Features?.MultiPayload;

            if (multiPayload?.Activated == true)
            {
                var maxPayloadSize = multiPayload.MaxPayloadSize;
                var maxElapsedTimeBetweenPayloads = multiPayload.MaxElapsedTimeBetweenPayloads;

                return new MultiPayloadFormatter(maxPayloadSize, maxElapsedTimeBetweenPayloads);
            }

            return new SinglePayloadFormatter();
        }
    }
}

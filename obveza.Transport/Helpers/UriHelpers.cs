/*
 * Builds queue URIs and embeds the user name and password only when SSL is on. CreateAmqpUri picks
 * amqps or amqp and appends the queue name as the path.
 */
using System;

namespace obveza.Transport.Helpers {
	public static class UriHelpers {

		public static Uri CreateUri(string uri, bool isSslEnabled, string userName, string password) {
			if (!isSslEnabled) {
				return new Uri(uri);
			}
			UriBuilder uriBuilder = new UriBuilder(new Uri(uri)) {
				UserName = userName,
				Password = password
			};
			return uriBuilder.Uri;
		}

		public static Uri CreateAmqpUri(string authority, string queueName, bool isSslEnabled, string userName, string password) {
			string scheme = isSslEnabled ? "amqps" : "amqp";
			Uri newQueueUri = CreateUri($"{scheme}://{authority}/{queueName}", isSslEnabled, userName, password);
			return newQueueUri;
		}
	}
}

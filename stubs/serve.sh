#!/usr/bin/env bash
# Stand-in for the vendor's web server that UIManager reads: serves stubs/www on 127.0.0.1 with
# Python's http.server. register answers ERROR to every licence key (the query string is ignored),
# tagline.txt is the tagline of RSSAutoGen with no revoked keys, upgrade.txt announces version 1.1.
# Usage: stubs/serve.sh [PORT]    (8000 when none is given)
cd "$(dirname "$0")/www" && exec python3 -m http.server --bind 127.0.0.1 "${1:-8000}"

#!/usr/bin/env bash
# Setup for the store API stand-in over https: makes its certificate for 127.0.0.1 (once) beside Mono's
# HttpListener certificates (~/.config/.mono/httplistener/storeapi.cer and .pvk; the stand-in copies them to the
# port it serves) and trusts it in Mono's certificate stores (legacy and BTLS), so the clients check it as usual.
# Mono's BTLS matches the host against the DNS names only, so 127.0.0.1 is also given as a DNS name.
set -euo pipefail
store="$HOME/.config/.mono/httplistener"
trust="$HOME/.config/.mono/new-certs/Trust"
mkdir -p "$store" "$trust"
if [ ! -f "$store/storeapi.cer" ] || [ ! -f "$store/storeapi.pvk" ]; then
  work=$(mktemp -d)
  openssl req -x509 -newkey rsa:2048 -nodes -days 3650 -subj "/CN=127.0.0.1" \
    -addext "subjectAltName=DNS:127.0.0.1,IP:127.0.0.1" -keyout "$work/key.pem" -out "$work/cert.pem" 2>/dev/null
  openssl rsa -in "$work/key.pem" -outform PVK -pvk-none -out "$store/storeapi.pvk" 2>/dev/null
  openssl x509 -in "$work/cert.pem" -outform DER -out "$store/storeapi.cer"
  rm -rf "$work"
fi
openssl x509 -inform DER -in "$store/storeapi.cer" -out "$trust/$(openssl x509 -inform DER -in "$store/storeapi.cer" -noout -subject_hash).0"
certmgr -add -c Trust "$store/storeapi.cer" >/dev/null
